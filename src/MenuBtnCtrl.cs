/*
 * Toggleable menu tab that publishes clicks through OnClick, while IsOn reads and writes the
 * active state of the onImg highlight, which is the tab's only stored on state.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UniRx;

public class MenuBtnCtrl : MonoBehaviour, IPointerClickHandler
{
	public GameObject onImg;

	Subject<Unit> onClickSbj = new Subject<Unit>();

	public bool IsOn
	{
        get { return onImg.activeSelf; }
		set 
		{ 
			if(onImg.activeSelf != value)
			{
		        onImg.SetActive(value);
			}
		}
	}

	public void initBtn()
	{
		gameObject.SetActive(false);
	}

	public void setBtn()
	{
		gameObject.SetActive(true);
	}

    public IObservable<Unit> OnClick { get { return this.onClickSbj; } }

	public void OnPointerClick(PointerEventData ped)
	{
        onClickSbj.OnNext(Unit.Default);
	}
}
