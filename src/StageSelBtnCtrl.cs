/*
 * A stage selection button that shows a star when solved and swaps its label for a lock icon when
 * locked.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;

public class StageSelBtnCtrl : BtnBase
{

    public TMPro.TextMeshProUGUI stageSelTMP;
    public GameObject starImg;
    public GameObject lockImg;
    Tween starTwn;

    public void showStarImg(bool isOn)
    {
        starImg.SetActive(isOn);
    }

    public void showLockImg(bool isOn)
    {
        lockImg.SetActive(isOn);
        stageSelTMP.gameObject.SetActive(!isOn);
    }

    public void highlightStar()
    {
        // Finishing any running punch first keeps repeated highlights from stacking, and
        // completion resets the scale to one.
        if (starTwn != null)
        {
            starTwn.Complete();
        }
        starTwn = starImg.transform.DOPunchScale(Vector3.one, 1, 1, 1).OnComplete(() => { starImg.transform.localScale = Vector3.one;  });
    }


}
