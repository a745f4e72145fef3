/*
 * Mirrors the switch image horizontally with a negative x scale when on and restores it when off.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;

public class SwitchBtnCtrl : BtnBase
{
    public Transform switchImg;
    Vector3 flip = new Vector3(-1, 1, 1);

    public void setBtn(bool isOn)
    {
        switchImg.localScale = isOn ? flip : Vector3.one;
    }

    
}
