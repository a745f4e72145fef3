/*
 * Runs a 5 by 5 toggle grid under a set of screws, where scrollRect stays disabled until every
 * screw has been pressed past maxPressCount. Each screw click counts up, rotates the screw by its
 * count and, past the limit, calls initBtn; checkScrew then tests whether all screws are done.
 * resetPuzzle rebuilds the counters, restores the screws, clears the grid and locks the scroll
 * view at a fixed position.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using System;
using System.Linq;
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.Linq;
using UnityEngine.UI;
using DG.Tweening;

public class ScrewLensCtrl : PzlBase
{
    public ScrollRect scrollRect;
    public int maxPressCount = 3;
    /// <summary>
    /// One counter per screw, reallocated on every resetPuzzle so that counts start at 0.
    /// </summary>
    public int[] pressCount;
    public List<ScrewBtnCtrl> screwBtns = new List<ScrewBtnCtrl>();
    public int clm = 5, row = 5;
    bool[] answer = {
        true , false, false, false, false,
        false, false, true , false, false,
        false, false, false, true , false,
        false, false, false, false, true ,
        false, true , false, false, false,};

    public bool[] isOn;

    private void Start()
    {
        for (int i = 0; i < boxBtns.Count; i++)
        {
            var j = i;
            boxBtns[i].OnClick
                .Where(x => !isSolved)
                .Subscribe(x =>
                {
                    btnPressed(j);
                });
        }

        for (int i = 0; i < screwBtns.Count; i++)
        {
            var j = i;
            screwBtns[i].OnClick
                .Subscribe(x =>
                {
                    // With maxPressCount at 3, the fourth click gives a count of 4 and calls
                    // initBtn. Later clicks keep counting, and the screw still counts as done.
                    pressCount[j]++;
                    screwBtns[j].rotateBtn(pressCount[j]);
                    if(pressCount[j] > maxPressCount) screwBtns[j].initBtn();
                    checkScrew();
                });

        }

        initBoxBtns();
        // isOn must exist before resetPuzzle, which writes a slot for every box.
        isOn = new bool[boxBtns.Count];
        resetPuzzle();
    }

    public void btnPressed(int index)
    {
        isOn[index] = !isOn[index];
        updateBoxBtns();
    }

    public override void resetPuzzle()
    {
        pressCount = new int[screwBtns.Count];
        for (int i = 0; i < screwBtns.Count; i++)
        {
            screwBtns[i].setBtn();
        }

        for (int i = 0; i < boxBtns.Count; i++)
        {
            isOn[i] = false;
        }
        isSolved = false;

        // The view is locked and then placed at the bottom, centered horizontally.
        scrollRect.enabled = false;
        scrollRect.verticalNormalizedPosition = 0f;
        scrollRect.horizontalNormalizedPosition = 0.5f;

        updateBoxBtns();
    }

    public void updateBoxBtns()
    {
        for (int i = 0; i < boxBtns.Count; i++)
        {
            boxBtns[i].setImg(isOn[i]);
        }
    }

    public void checkScrew()
    {
        // Counts the counters above the limit and unlocks the view only when that count equals the
        // number of screws.
        if (pressCount.Count(x => x > maxPressCount) == screwBtns.Count) 
            scrollRect.enabled = true;
    }

    public override bool checkAnswer()
    {
        for (int i = 0; i < isOn.Length; i++)
        {
            if (answer[i] != isOn[i]) return false;
        }

        isSolved = true;
        return isSolved;
    }

    public override void solveForDebug()
    {
        for (int i = 0; i < isOn.Length; i++)
        {
            isOn[i] = answer[i];
        }
        updateBoxBtns();
    }

    [ContextMenu("resetScrew")]
    public void resetScrew()
    {
        UtilityMgr.SetAllChildToList(transform.Find("Canvas/Screw"), screwBtns);
    }

}
