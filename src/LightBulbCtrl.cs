/*
 * Runs a four-box symbol lock plus a light switch. Each box steps through four values drawn as
 * sprite tags, and checkAnswer compares the values with answer. The switch flips isOn, redraws
 * itself, shows or hides lightBgImg and, when turned off, starts a short glow fade on glowObjs;
 * resetPuzzle leaves the light off.
 */
using UnityEngine;
using UniRx;
using System;
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.Linq;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;

public class LightBulbCtrl : PzlBase
{
    public int[] number = new int[4];
    int[] answer = { 1, 0, 3, 2 };
    public CanvasGroup glowObjs;
    public GameObject lightBgImg;
    public SwitchBtnCtrl switchBtn;
    public bool isOn = false;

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

        switchBtn.OnClick
            .Subscribe(x =>
            {
                isOn = !isOn;
                switchBtn.setBtn(isOn);
                lightBgImg.SetActive(isOn);
                // The glow plays only on the change to off, not when the light comes on.
                if (!isOn) glowObj();
            });

        resetPuzzle();
    }

    public void glowObj()
    {
        // Any fade still running on glowObjs is completed first, so fast toggles never leave two
        // fades competing over alpha.
        glowObjs.DOComplete();
        glowObjs.alpha = 0.1f;
        // Fades from 0.1 to 0 over two seconds with an OutCubic ease, and the callback pins alpha
        // at exactly 0.
        glowObjs.DOFade(0, 2).SetEase(Ease.OutCubic)
                .OnComplete(() =>
                {
                    glowObjs.alpha = 0f;
                });
    }

    public void btnPressed(int index)
    {
        number[index]++;
        // Values cycle 0, 1, 2, 3 and back to 0, matching the four cases drawn in updateBoxBtns.
        if (number[index] > 3) number[index] = 0;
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

        isOn = false;
        switchBtn.setBtn(isOn);
        lightBgImg.SetActive(isOn);

        updateBoxBtns();
    }

    public void updateBoxBtns()
    {
        for (int i = 0; i < boxBtns.Count; i++)
        {
            switch (number[i])
            {
                case 0: boxBtns[i].setTMP("<sprite=59 tint>"); break;
                case 1: boxBtns[i].setTMP("<sprite=54 tint>"); break;
                case 2: boxBtns[i].setTMP("<sprite=70 tint>"); break;
                case 3: boxBtns[i].setTMP("<sprite=62 tint>"); break;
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
