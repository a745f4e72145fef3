/*
 * A screw button that starts hidden and reappears at full size with a random rotation. Each press
 * grows it by 0.2 of its size and spins it to a new random angle, for example 1.6 times after
 * three presses; OnScrewOff exposes its subject as a read-only stream.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;

public class ScrewBtnCtrl : BtnBase
{
    private Subject<Unit> onScrewOffSbj = new Subject<Unit>();

    public Image screwImg;

    public System.IObservable<Unit> OnScrewOff
    {
        get { return onScrewOffSbj; }
    }

    public override void initBtn()
    {
        this.gameObject.SetActive(false);
    }

    public override void setBtn()
    {
        screwImg.rectTransform.localScale = Vector3.one;
        screwImg.rectTransform.rotation = Quaternion.Euler(Vector3.forward * Random.Range(0, 360));
        this.gameObject.SetActive(true);
    }

    public void rotateBtn(int pressCount)
    {
        float nScale = 1f + pressCount * 0.2f;
        screwImg.rectTransform.localScale = Vector3.one * nScale;
        screwImg.rectTransform.rotation = Quaternion.Euler(Vector3.forward * Random.Range(0, 360));
    }
}
