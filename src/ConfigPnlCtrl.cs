/*
 * A settings panel whose buttons open other panels held by ViewMgr. The title, puzzle-list and
 * reward buttons also reinitialise this panel through initPnl. The other button opens the reset
 * panel on top and leaves this one as it is. setUILang builds each label from a sprite tag
 * followed by a localized string.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UniRx;

public class ConfigPnlCtrl : PnlBase
{
	public Button closeBtn;
	public Button backToTitleBtn;
	public Button stageSelBtn;
	public Button rewardBtn;
	public Button otherBtn;

	public TextMeshProUGUI backToTitleTMP;
	public TextMeshProUGUI stageSelTMP;
	public TextMeshProUGUI rewardTMP;
	public TextMeshProUGUI otherTMP;

	private void Start()
	{
		closeBtn
			.OnClickAsObservable()
			.Subscribe(x => closePnl());

		backToTitleBtn
			.OnClickAsObservable()
			.Subscribe(x =>
			{
				// initPnl is passed to showTitle rather than being called here.
				SingletonMonoBehaviour<ViewMgr>.Instance.showTitle(initPnl);
			});

		stageSelBtn
			.OnClickAsObservable()
			.Subscribe(x =>
			{
				SingletonMonoBehaviour<ViewMgr>.Instance.stageSelPnl.setPnl();
				initPnl();
			});

		rewardBtn
			.OnClickAsObservable()
			.Subscribe(x =>
			{
				SingletonMonoBehaviour<ViewMgr>.Instance.rewardPnl.setPnl();
				initPnl();
			});

		otherBtn
			.OnClickAsObservable()
			.Subscribe(x => SingletonMonoBehaviour<ViewMgr>.Instance.resetPnl.setPnl());

		setUILang();
	}

	/// <summary>
	/// Start calls this once; calling it again rebuilds the labels from getLang.
	/// </summary>
	public void setUILang()
	{
		backToTitleTMP.SetText("<sprite=112>" + SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("UI_BackToTitle"));
		stageSelTMP.SetText("<sprite=9 tint>" + SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("UI_PuzzleList"));
		rewardTMP.SetText("<sprite=43>" + SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("UI_Reward"));
		otherTMP.SetText("<sprite=8 tint>" + SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("UI_Others"));
	}
}
