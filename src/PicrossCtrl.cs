/*
 * Runs a picture-grid puzzle where each box toggles on or off. The puzzle is solved when the whole
 * on/off pattern equals answer.
 */
using UnityEngine;
using UniRx;
using System;
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.Linq;

public class PicrossCtrl : PzlBase
{
    public int clm = 4, row = 4;
    /// <summary>
    /// Sixteen cells, listed four per line, that checkAnswer compares index by index with isOn.
    /// </summary>
    public bool[] answer = {
        true , true , true , true,
        true , false, true , false,
        true , true , true , true,
        true , false, true , false,};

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

        // The buttons are initialized and isOn is sized from boxBtns before resetPuzzle runs,
        // because resetPuzzle writes into isOn.
        initBoxBtns();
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
        for (int i = 0; i < boxBtns.Count; i++)
        {
            isOn[i] = false;
        }
        isSolved = false;

        updateBoxBtns();
    }

    public void updateBoxBtns()
    {
        for (int i = 0; i < boxBtns.Count; i++)
        {
            boxBtns[i].setImg(isOn[i]);
        }
    }

    public override bool checkAnswer()
    {
        // Returns false at the first cell that differs and leaves isSolved untouched; only a full
        // match sets it.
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
}
