/*
 * Exposes pointer clicks as an observable stream of Unit. initBtn hides the object and setBtn
 * shows it, so a pager can toggle slots.
 */
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;

public class TestBtn : MonoBehaviour, IPointerClickHandler
{
    Subject<Unit> onClickSbj = new Subject<Unit>();

    public void initBtn()
    {
        gameObject.SetActive(false);
    }

    public void setBtn()
    {
        gameObject.SetActive(true);
    }

    public System.IObservable<Unit> OnClick => onClickSbj;

    public void OnPointerClick(PointerEventData ped)
    {
        onClickSbj.OnNext(Unit.Default);
    }
}
