/*
 * A breakable brick: initBtn hides the whole object, setBtn clears its crack text and shows it,
 * and animBrick shakes the image and then puts it back where it started.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class BrickBtnCtrl : BtnBase
{
	public Transform brickImg;

	public TextMeshProUGUI crackTMP;

	Tween animTwn;

	public override void initBtn()
	{
		gameObject.SetActive(false);
	}

	public override void setBtn()
	{
		crackTMP.SetText(string.Empty);
		gameObject.SetActive(true);
	}

	public void setTMP(string str)
	{
		crackTMP.SetText(str);
	}

	public void animBrick()
	{
		if (animTwn != null)
		{
			animTwn.Complete();
		}
		// This is captured after Complete, whose callback has already restored the earlier
		// position, so pos is the rest position rather than an offset from the middle of a shake.
		Vector3 pos = brickImg.localPosition;
		animTwn = brickImg.DOShakePosition(0.6f, 2, 10).SetEase(Ease.OutCubic)
			.OnComplete(() => brickImg.localPosition = pos);
	}
}
