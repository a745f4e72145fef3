/*
 * A puzzle box button with a frame image, an optional content image and a text label. Puzzle
 * controllers drive it through setImg, setTMP and the colour and rotation setters, and animBtn
 * plays a short shake on the frame.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using UniRx;
using UniRx.Triggers;

public class BoxBtnCtrl : BtnBase
{
	public Image boxImg;

	public Image contentImg;

	public TextMeshProUGUI boxTMP;

	Tween animTwn;

	private void Start()
	{
		this.UpdateAsObservable()
			.Where(x => gameObject.activeSelf)
			.Subscribe(x =>
			{
			});
	}

	public override void initBtn()
	{
		contentImg.gameObject.SetActive(false);
		boxTMP.gameObject.SetActive(false);
	}

	public void setImg(bool isOn = true, Sprite spr = null)
	{
		// The sprite is swapped only when turning on with a non-null sprite; otherwise the last
		// sprite stays and only visibility changes.
		if (isOn && spr != null)
		{
			contentImg.sprite = spr;
		}
		contentImg.gameObject.SetActive(isOn);
	}

	public void setImgColor(Color col)
	{
		contentImg.gameObject.SetActive(true);
		contentImg.color = col;
	}

	public void setImgRotation(int dirIndex)
	{
		// Rotates about z in quarter turns, so dirIndex 1 gives 90 degrees and 2 gives 180.
		contentImg.transform.rotation = Quaternion.Euler(Vector3.forward * dirIndex * 90);
	}

	public void setTMP(string str)
	{
		if (!boxTMP.gameObject.activeSelf)
		{
			boxTMP.gameObject.SetActive(true);
		}
		boxTMP.SetText(str);
	}

	public void animBtn(AnimType type)
	{
		// Finishing the running tween first stops two shakes from overlapping.
		if (animTwn != null)
		{
			animTwn.Complete();
		}
		switch (type)
		{
			// Only SHAKE has an animation; other values just complete the previous tween.
			case AnimType.SHAKE:
				animTwn = boxImg.transform.DOShakePosition(0.2f, 1, 10);
				break;
		}
	}
}
