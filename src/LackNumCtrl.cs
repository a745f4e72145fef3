/*
 * Runs a four-digit lock whose box buttons each step a digit from 0 to 9, alongside a layer of
 * tape buttons that must all be cleared before greenSR can scroll. Clicking a tape button calls
 * its initBtn, spawns an FxType.ICE_CRASH effect at its RectTransform and then rechecks the tapes.
 * resetPuzzle restores every tape, zeroes the digits and puts both scroll views back at fixed
 * positions.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using System;
using System.Linq;
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.Linq;
using UnityEngine.UI;

public class LackNumCtrl : PzlBase
{
    public int[] number = new int[4];
    int[] answer = { 2, 6, 1, 8 };
    public List<TapeBtnCtrl> tapeBtns = new List<TapeBtnCtrl>();
    public ScrollRect yellowSR;
    public ScrollRect greenSR;
    public RectTransform yellowRect;
    public RectTransform greenRect;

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

        for (int i = 0; i < tapeBtns.Count; i++)
        {
            var j = i;
            // Tape clicks are not filtered by isSolved, so tapes can still be cleared after the
            // code is solved.
            tapeBtns[i].OnClick
                .Subscribe(x =>
                {
                    tapeBtns[j].initBtn();
                    EntityMgr.Instance.createFxOnUGUI(FxType.ICE_CRASH, tapeBtns[j].GetComponent<RectTransform>());
                    checkTape();
                });
        }
    }

    public void btnPressed(int index)
    {
        number[index]++;
        // Digits wrap after 9, so a tap on 9 gives 0.
        if (number[index] > 9) number[index] = 0;
        updateBoxBtns();
    }

    public override void resetPuzzle()
    {
        for (int i = 0; i < tapeBtns.Count; i++)
        {
            tapeBtns[i].setBtn();
        }

        isSolved = false;
        for (int i = 0; i < boxBtns.Count; i++)
        {
            number[i] = 0;
            boxBtns[i].setTMP($"{number[i]}");
        }

        // greenSR is enabled only while both views are repositioned. It is then disabled, so it
        // stays fixed until checkTape finds every tape gone.
        greenSR.enabled = true;
        yellowSR.verticalNormalizedPosition = 0.916f;
        yellowSR.horizontalNormalizedPosition = 0.5f;
        greenSR.verticalNormalizedPosition = 0.083f;
        greenSR.horizontalNormalizedPosition = 0.5f;
        greenSR.enabled = false;
        updateBoxBtns();
    }

    public void checkTape()
    {
        // Counts only tape buttons whose own GameObject is active. When none are left, greenSR is
        // unlocked.
        if (tapeBtns.Count(x => x.gameObject.activeSelf) == 0)
        {
            greenSR.enabled = true;
        }
    }

    public void updateBoxBtns()
    {
        for (int i = 0; i < boxBtns.Count; i++)
        {
            boxBtns[i].setTMP($"{number[i]}");
        }
    }

    public override bool checkAnswer()
    {
        for (int i = 0; i < number.Length; i++)
        {
            if (answer[i] != number[i]) return false;
        }

        isSolved = true;
        return isSolved;
    }

    public override void solveForDebug()
    {
        for (int i = 0; i < number.Length; i++)
        {
            number[i] = answer[i];
        }
        updateBoxBtns();
    }

    [ContextMenu("resetTapeBtn")]
    public void resetTapeBtn()
    {
        UtilityMgr.SetAllChildToList(transform.Find("Canvas/TapeBtns"), tapeBtns);
    }

}
