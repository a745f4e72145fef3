/*
 * Declares no members; all its behaviour comes from BtnBase.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;

public class TapeBtnCtrl : BtnBase
{
}
