/*
 * Turns pointer down and up into a long-press stream: holding for pressTime emits true once, and
 * releasing earlier emits false.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UniRx;

public class LongPressBtnCtrl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	/// <summary> 長押し開始とみなすまでの時間 </summary>
	float pressTime = 1f;

	/// <summary> 長押し開始時にtrue、長押し前に離した時にfalseを流す。 </summary>
	Subject<bool> longPressSbj = new Subject<bool>();

	/// <summary> 長押し開始時にtrueを流す。長押し前に指を離した時はfalseを流す。 </summary>
	public IObservable<bool> OnLongPress { get { return longPressSbj; } }

	bool isLongPressed;
	IDisposable btnTimer;

	public void OnPointerDown(PointerEventData eventData)
	{
		// Disposing a leftover timer keeps one hold from firing twice.
		if (btnTimer != null)
		{
			btnTimer.Dispose();
		}
		isLongPressed = false;
		btnTimer = Observable
			.Timer(TimeSpan.FromSeconds(pressTime))
			.Subscribe(_ =>
			{
				isLongPressed = true;
				longPressSbj.OnNext(true);
			});
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		// A release after 0.4 s cancels the timer and emits false. A release after 1.2 s emits
		// nothing, because true already went out at 1 s.
		if (btnTimer != null)
		{
			btnTimer.Dispose();
		}
		// ボタンを押してからpressTime以内に離したら呼ばれる
		if (!isLongPressed)
		{
			longPressSbj.OnNext(false);
		}
	}
}
