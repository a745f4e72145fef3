/*
 * Combines four digit boxes with bricks that crack on each press. Each box cycles 0 to 3 and is
 * shown as a sprite. Start subscribes clicks on the boxes, which are blocked once solved, and
 * OnEnter on the bricks, which are not blocked, then resets. resetPuzzle restores the bricks,
 * press counts and digits, and checkAnswer compares the digits with answer.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using UniRx.Triggers;

public class BreakBrickCtrl : PzlBase
{
	/// <summary> 初期数字 </summary>
	public int[] number = new int[4];
	/// <summary> 答え </summary>
	int[] answer = new int[] { 1, 3, 0, 2 };

	public int maxPressCount = 3;
	/// <summary>
	/// This has a fixed size of 16, so brick indices must stay below that.
	/// </summary>
	int[] pressCount = new int[16];

	public List<BrickBtnCtrl> brickBtns = new List<BrickBtnCtrl>();

	private void Start()
	{
		for (int i = 0; i < boxBtns.Count; i++)
		{
			int index = i;
			boxBtns[index].OnClick
				.Where(x => !isSolved)
				.Subscribe(x => btnPressed(index));
		}

		for (int i = 0; i < brickBtns.Count; i++)
		{
			int index = i;
			brickBtns[index].OnEnter
				.Subscribe(x => brickPressed(index));
		}

		resetPuzzle();
	}

	public void btnPressed(int index)
	{
		number[index]++;
		// Digits wrap from 3 back to 0.
		if (number[index] > 3)
		{
			number[index] = 0;
		}
		updateBoxBtns();
	}

	public void brickPressed(int index)
	{
		pressCount[index]++;
		// With maxPressCount at 3, presses one to three shake the brick and the fourth breaks it.
		if (pressCount[index] > maxPressCount)
		{
			// レンガ破壊エフェクト
			SingletonMonoBehaviour<EntityMgr>.Instance.createFxOnUGUI(FxType.ICE_CRASH, brickBtns[index].GetComponent<RectTransform>());
			brickBtns[index].initBtn();
		}
		else
		{
			// レンガ振動
			brickBtns[index].animBrick();
		}
		updateBrickBtns();
	}

	public void updateBrickBtns()
	{
		for (int i = 0; i < brickBtns.Count; i++)
		{
			if (pressCount[i] == 0)
			{
				brickBtns[i].setTMP(string.Empty);
			}
			else
			{
				// The crack sprite index is 15 plus the count, so one press shows sprite 16 and
				// three show 18.
				brickBtns[i].setTMP(string.Format("<sprite={0}>", 15 + pressCount[i]));
			}
		}
	}

	public override void resetPuzzle()
	{
		for (int i = 0; i < pressCount.Length; i++)
		{
			pressCount[i] = 0;
		}
		isSolved = false;
		for (int i = 0; i < brickBtns.Count; i++)
		{
			brickBtns[i].setBtn();
		}

		for (int i = 0; i < boxBtns.Count; i++)
		{
			number[i] = 0;
			// This plain text is replaced right away by the sprite tag in updateBoxBtns.
			boxBtns[i].setTMP(number[i].ToString());
		}

		updateBoxBtns();
		updateBrickBtns();
	}

	public void updateBoxBtns()
	{
		for (int i = 0; i < boxBtns.Count; i++)
		{
			// Digit 0 maps to sprite 112 and digit 3 to 115.
			boxBtns[i].setTMP(string.Format("<sprite={0}>", number[i] + 112));
		}
	}

	public override bool checkAnswer()
	{
		for (int i = 0; i < number.Length; i++)
		{
			// A mismatch returns false without touching isSolved.
			if (answer[i] != number[i])
			{
				return false;
			}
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

	[ContextMenu("resetBrick")]
	public void resetBrick()
	{
		// ContextMenu makes this runnable from the component's editor menu; it passes the
		// Canvas/BrickBtns transform and the brickBtns list to UtilityMgr.SetAllChildToList.
		UtilityMgr.SetAllChildToList(transform.Find("Canvas/BrickBtns"), brickBtns);
	}
}
