/*
 * A message dialog that runs an optional callback when OK is pressed and then closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UniRx;

public class OkDialogPnlCtrl : PnlBase
{
	public TextMeshProUGUI dialogTMP;

	public Button okBtn;

	private Action callback;

	private void Start()
	{
		okBtn
			.OnClickAsObservable()
			.Subscribe(x =>
			{
				if (callback != null)
				{
					callback();
				}
				closePnl();
				// Clearing it means the callback runs at most once for each setPnl call.
				callback = null;
			});
	}

	public void setPnl(string str, Action callback = null)
	{
		dialogTMP.SetText(str);
		// Passing no callback replaces any callback left from a previous call.
		this.callback = callback;

		gameObject.SetActive(true);
	}
}
