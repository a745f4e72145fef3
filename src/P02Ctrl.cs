/*
 * Runs a paint puzzle: a color button picks the current color, and tapping a box paints it with
 * that color. The puzzle counts as solved only while every box is Blue. resetPuzzle clears all
 * boxes and the chosen color back to None.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using System;
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.Linq;
using UnityEngine.UI;

public class P02Ctrl : PzlBase
{
    public List<Button> colorBtns = new List<Button>();
    public enum BtnColor
    {
        None,
        Red,
        Green,
        Blue,
    }
    public BtnColor crntColor;
    public BtnColor[] boxColor;

    private void Start()
    {
        for (int i = 0; i < colorBtns.Count; i++)
        {
            var j = i;
            colorBtns[i].OnClickAsObservable()
                .Subscribe(x =>
                {
                    // The button's list index is cast straight to BtnColor, so colorBtns must be
                    // ordered None, Red, Green, Blue; for example, index 3 picks Blue.
                    crntColor = (BtnColor)j;
                });
        }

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

        // boxColor is sized from boxBtns here, before resetPuzzle, because resetPuzzle loops over
        // its length.
        boxColor = new BtnColor[boxBtns.Count];
        resetPuzzle();
    }

    public void btnPressed(int index)
    {
        boxColor[index] = crntColor;
        updateBoxBtns();
    }

    public override void resetPuzzle()
    {
        isSolved = false;
        for (int i = 0; i < boxColor.Length; i++)
        {
            boxColor[i] = BtnColor.None;
        }

        crntColor = BtnColor.None;
        updateBoxBtns();
    }

    public void updateBoxBtns()
    {
        for (int i = 0; i < boxBtns.Count; i++)
        {
            switch (boxColor[i])
            {
                case BtnColor.None: boxBtns[i].setImg(false); break;
                case BtnColor.Red: boxBtns[i].setImgColor(Color.red); break;
                case BtnColor.Green: boxBtns[i].setImgColor(Color.green); break;
                case BtnColor.Blue: boxBtns[i].setImgColor(Color.blue); break;
                default: break;
            }
        }
    }

    public override bool checkAnswer()
    {
        var isAllBlue = true;
        for (int i = 0; i < boxColor.Length; i++)
        {
            // ANDs the result across every box: an empty boxColor stays true, and a single
            // non-Blue box makes the result false.
            isAllBlue &= boxColor[i] == BtnColor.Blue;
        }

        // Unlike an early return, this also writes false back to isSolved when the check fails.
        isSolved = isAllBlue;
        return isSolved;
    }

    public override void solveForDebug()
    {
        for (int i = 0; i < boxColor.Length; i++)
        {
            boxColor[i] = BtnColor.Blue;
        }
        updateBoxBtns();
    }

}
