/*
 * Reusable pointer button that turns Unity UI pointer enter, exit and click events into UniRx
 * observables, with initBtn hiding and setBtn showing the object; subclasses may override both. A
 * click requests the click sound from the AudioMgr singleton before OnClick subscribers are
 * notified.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using DG.Tweening;

public class BtnBase : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	Subject<Unit> onClickSbj = new Subject<Unit>();
	Subject<Unit> onExitSbj = new Subject<Unit>();
	Subject<Unit> onEnterSbj = new Subject<Unit>();

	public virtual void initBtn()
	{
		gameObject.SetActive(false);
	}

	public virtual void setBtn()
	{
		gameObject.SetActive(true);
	}

	public IObservable<Unit> OnClick { get { return this.onClickSbj; } }
    public IObservable<Unit> OnExit { get { return this.onExitSbj; } }
    public IObservable<Unit> OnEnter { get { return this.onEnterSbj; } }

    public void OnPointerEnter(PointerEventData ped)
    {
        onEnterSbj.OnNext(Unit.Default);
    }

    public void OnPointerExit(PointerEventData ped)
    {
        onExitSbj.OnNext(Unit.Default);
    }

	public void OnPointerClick(PointerEventData ped)
	{
		// The sound is requested first, so it still plays if a subscriber throws inside OnNext.
		SingletonMonoBehaviour<AudioMgr>.Instance.requestBtnClick();
        onClickSbj.OnNext(Unit.Default);
	}
}
