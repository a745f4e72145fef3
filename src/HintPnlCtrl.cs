/*
 * A hint panel that shows the text passed to setPnl and offers a close button and an ad button.
 * The ad button prefers a video ad, falls back to an interstitial, and shows a not-ready message
 * when neither is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UniRx;

public class HintPnlCtrl : PnlBase
{
	public TextMeshProUGUI hintTMP;

	public TextMeshProUGUI ViewAdForHintTMP;

	public Button adBtn;
	public Button closeBtn;

	private void Start()
	{
		adBtn
			.OnClickAsObservable()
			.Subscribe(x =>
			{
				if(SingletonMonoBehaviour<AdMgr>.Instance.VideoAdIsReady)
				{
					SingletonMonoBehaviour<AdMgr>.Instance.showAdmobVideo();
				}
				else if(SingletonMonoBehaviour<AdMgr>.Instance.InterAdIsReady)
				{
					SingletonMonoBehaviour<AdMgr>.Instance.showAdmobInterstitial();
				}
				else
				{
					SingletonMonoBehaviour<ViewMgr>.Instance.showMsg(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("ALART_AdNotReady"));
				}
			});

		closeBtn
			.OnClickAsObservable()
			.Subscribe(x => closePnl());

		setUILang();
	}

	public void setPnl(string hint)
	{
		hintTMP.SetText(hint);

		gameObject.SetActive(true);
	}

	public void setUILang()
	{
		ViewAdForHintTMP.SetText(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("UI_ViewAdForHint"));
	}
}
