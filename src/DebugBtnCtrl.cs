/*
 * Labelled debug button that exposes pointer enter and click as UniRx observables; initBtn clears
 * the label and hides the object, and setBtn writes the given label and shows it. Unlike BtnBase
 * it has no exit event and requests no click sound.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UniRx;

public class DebugBtnCtrl : MonoBehaviour, 
IPointerEnterHandler, 
IPointerClickHandler
{
    public Text btnText;
    Subject<Unit> onClickSbj = new Subject<Unit>();
	Subject<Unit> onEnterSbj = new Subject<Unit>();
    public void initBtn()
	{
        btnText.text = string.Empty;
		gameObject.SetActive(false);
	}
	public void setBtn(string str)
	{
        btnText.text = str;
		gameObject.SetActive(true);
	}
	
	public IObservable<Unit> OnClick { get { return this.onClickSbj; } }
    public IObservable<Unit> OnEnter { get { return this.onEnterSbj; } }

    public void OnPointerEnter(PointerEventData ped)
    {
        onEnterSbj.OnNext(Unit.Default);
    }
	public void OnPointerClick(PointerEventData ped)
	{
        onClickSbj.OnNext(Unit.Default);
	}
}
