/*
 * Runs a sixteen-tile rotation puzzle: each tap turns one tile through four rotation steps, and
 * checkAnswer compares all the steps with answer.
 */
using UnityEngine;
using UniRx;
using System;
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.Linq;

public class TangledGhostCtrl : PzlBase
{
    public int[] number = new int[16];
    int[] answer = new int[16];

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
        // Rotation steps wrap after 3, so the fourth tap on a tile returns it to step 0.
        if (number[index] > 3) number[index] = 0;
        updateBoxBtns();
    }

    public override void resetPuzzle()
    {
        isSolved = false;
        // Reset assigns a fresh array holding a fixed starting layout, written four values per
        // line, rather than clearing the tiles to zero.
        number = new int[] { 0,1,2,3
                            ,3,2,0,1
                            ,2,3,1,0
                            ,1,0,3,2 };
        updateBoxBtns();
    }

    public void updateBoxBtns()
    {
        for (int i = 0; i < boxBtns.Count; i++)
        {
            // setImgRotation receives the raw step, from 0 to 3, for each box.
            boxBtns[i].setImgRotation(number[i]);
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
