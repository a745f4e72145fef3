/*
 * Shows a reward by index, with its sprite and localized item name, and closes when OK is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UniRx;
using Google2u;

public class GetRewardPnlCtrl : PnlBase
{
	public Image rewardImg;
	public TextMeshProUGUI rewardTMP;
	public Button okBtn;

	private void Start()
	{
		okBtn
			.OnClickAsObservable()
			.Subscribe(x => closePnl());
	}

	public void setPnl(int index)
	{
		rewardImg.sprite = SingletonMonoBehaviour<SprMgr>.Instance.getRewardSpr(index);
		// The row key is item plus the index, so 3 gives item3, and the name array is picked by
		// the saved language index.
		rewardTMP.SetText(string.Format("景品を入手しました\n{0}", itemDB.Instance.GetRow("item" + index)._name[SingletonMonoBehaviour<SaveMgr>.Instance.getLangIndex()]));

		gameObject.SetActive(true);
	}
}
