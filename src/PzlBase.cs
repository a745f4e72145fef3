/*
 * Base class for the puzzle panels. It holds the box buttons and the solved flag that subclasses
 * use to block input, and provides virtual hooks to show, hide, check, reset and auto-solve a
 * panel.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class PzlBase : MonoBehaviour
{
    public List<BoxBtnCtrl> boxBtns = new List<BoxBtnCtrl>();
    public bool isSolved;
    /// <summary>
    /// True only when this panel and all of its parents are active in the scene.
    /// </summary>
    public bool IsActive { get { return this.gameObject.activeInHierarchy; } }

    [ContextMenu("ResetInspector")]
    public void resetInspector()
    {
        UtilityMgr.SetAllChildToList(transform.Find("Canvas/BoxBtns"), boxBtns);
    }

    public virtual void initPnl()
    {
        this.gameObject.SetActive(false);
    }

    public virtual void setPnl()
    {
        this.gameObject.SetActive(true);
    }

    public virtual bool checkAnswer()
    {
        return false;
    }

    public virtual void resetPuzzle()
    {

    }

    public void initBoxBtns()
    {
        for (int i = 0; i < boxBtns.Count; i++)
        {
            boxBtns[i].initBtn();
        }
    }

    public virtual void solveForDebug()
    {
        
    }

    public virtual void closePnl()
    {
        this.initPnl();
    }
}
