/*
 * Runs an eight-box pattern puzzle where each box cycles through three states: blank, a sprite, or
 * a tinted sprite behind a color tag. checkAnswer compares all eight states with answer. On a full
 * match it sets isSolved, so later taps are ignored until resetPuzzle.
 */
using UnityEngine;
using UniRx;
using System;
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.Linq;

public class RuleIQCtrl : PzlBase
{
    public int[] number = new int[8];
    int[] answer = { 1, 0, 0, 0, 2, 0, 1, 0 };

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
        resetPuzzle();
    }

    public void btnPressed(int index)
    {
        number[index]++;
        // States wrap after 2, so a tap on state 2 returns the box to blank.
        if (number[index] > 2) number[index] = 0;
        updateBoxBtns();
    }

    public override void resetPuzzle()
    {
        isSolved = false;
        for (int i = 0; i < boxBtns.Count; i++)
        {
            number[i] = 0;
            // The digit text set here is replaced straight away by updateBoxBtns, which shows
            // state 0 as an empty label.
            boxBtns[i].setTMP($"{number[i]}");
        }

        updateBoxBtns();
    }

    public void updateBoxBtns()
    {
        for (int i = 0; i < boxBtns.Count; i++)
        {
            switch (number[i])
            {
                case 0: boxBtns[i].setTMP(string.Empty); break;
                case 1: boxBtns[i].setTMP("<sprite=112>"); break;
                case 2: boxBtns[i].setTMP("<#f80><sprite=39 tint>"); break;
                default: break;
            }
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

}
