/*
 * Runs a four-digit lock whose panel shows one of two hint texts and one of two hidden objects,
 * chosen each time the panel opens. setPnl replaces the base behavior: it hides both objects, asks
 * DataMgr.checkLastStageFlg which variant to show, then activates the panel. Digit taps step from
 * 0 to 9 and stop once checkAnswer has matched every digit and set isSolved.
 */
using UnityEngine;
using UniRx;
using System;
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.Linq;
using TMPro;

public class LastQuizCtrl : PzlBase
{
    public int[] number = new int[4];
    int[] answer = { 9, 9, 4, 1 };
    public TextMeshProUGUI hintTMP;
    public GameObject hidden1, hidden2;

    /// <summary>
    /// The hint strings are TextMeshPro sprite tags split over two lines. hint1 is shown while the
    /// last-stage flag is false, and hint2 once it is true.
    /// </summary>
    string hint1 = "<sprite=61 tint><sprite=68 tint><sprite=60 tint><sprite=49 tint><sprite=52 tint><sprite=65 tint><sprite=66 tint>" +
                   "\n" +
                   "<sprite=67 tint><sprite=62 tint><sprite=67 tint><sprite=48 tint><sprite=59 tint>";

    string hint2 = "<sprite=59 tint><sprite=62 tint><sprite=68 tint><sprite=63 tint><sprite=52 tint><sprite=62 tint><sprite=61 tint>" +
                   "\n" +
                   "<sprite=67 tint><sprite=56 tint><sprite=67 tint><sprite=59 tint><sprite=52 tint>";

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

    public override void setPnl()
    {
        // Both objects are hidden first, so only the one matching the chosen hint ends up active,
        // even when the panel is reopened after the flag has changed.
        hidden1.SetActive(false);
        hidden2.SetActive(false);

        if (DataMgr.Instance.checkLastStageFlg())
        {
            hintTMP.SetText(hint2);
            hidden2.SetActive(true);
        }
        else
        {
            hintTMP.SetText(hint1);
            hidden1.SetActive(true);
        }

        gameObject.SetActive(true);
    }

    public void btnPressed(int index)
    {
        number[index]++;
        if (number[index] > 9) number[index] = 0;
        updateBoxBtns();
    }

    public override void resetPuzzle()
    {

        isSolved = false;
        for (int i = 0; i < boxBtns.Count; i++)
        {
            number[i] = 0;
            boxBtns[i].setTMP($"{number[i]}");
        }

        updateBoxBtns();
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

}
