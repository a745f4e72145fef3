/*
 * Emits OnStopScroll each time a drag on this object ends; RewardPnlCtrl uses it to recheck the
 * plug after the user lets go.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UniRx;

using UnityEngine.UI;
using DG.Tweening;

public class ScrollRectPointerUp : MonoBehaviour, IEndDragHandler
{
    private Subject<Unit> onStopScrollSbj = new Subject<Unit>();

    public IObservable<Unit> OnStopScroll
    {
        get { return onStopScrollSbj; }
    }

    public void OnEndDrag(PointerEventData data)
    {
        onStopScrollSbj.OnNext(Unit.Default);
    }
}
