/*
 * Five boxes that each cycle through five states on click, drawn as one sprite in five tints and
 * checked against the fixed order in answer. The fires are moved to random spots whenever the
 * panel is shown through setPnl and whenever the puzzle is reset.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class FireOrderCtrl : PzlBase
{
	public List<Transform> fires = new List<Transform>();

	public int[] number = new int[5];
	/// <summary> 答え </summary>
	int[] answer = new int[] { 1, 4, 0, 3, 2 };

	private void Start()
	{
		for (int i = 0; i < boxBtns.Count; i++)
		{
			int index = i;
			boxBtns[index].OnClick
				.Where(x => !isSolved)
				.Subscribe(x => btnPressed(index));
		}

		resetPuzzle();
	}

	public override void setPnl()
	{
		// Positions are shuffled before the panel becomes active.
		initFirePos();
		gameObject.SetActive(true);
	}

	public void btnPressed(int index)
	{
		number[index]++;
		// States run from 0 to 4 and then wrap, which matches the five cases in updateBoxBtns.
		if (number[index] > 4)
		{
			number[index] = 0;
		}
		updateBoxBtns();
	}

	public override void resetPuzzle()
	{
		isSolved = false;
		for (int i = 0; i < boxBtns.Count; i++)
		{
			number[i] = 0;
			boxBtns[i].setTMP(number[i].ToString());
		}
		initFirePos();
		updateBoxBtns();
	}

	public void updateBoxBtns()
	{
		for (int i = 0; i < boxBtns.Count; i++)
		{
			switch (number[i])
			{
				// State 0 is the grey tint, which is also the value after a reset.
				case 0: boxBtns[i].setTMP("<#888><sprite=38 tint>"); break;
				case 1: boxBtns[i].setTMP("<#f00><sprite=38 tint>"); break;
				case 2: boxBtns[i].setTMP("<#f0f><sprite=38 tint>"); break;
				case 3: boxBtns[i].setTMP("<#ff0><sprite=38 tint>"); break;
				case 4: boxBtns[i].setTMP("<#0ff><sprite=38 tint>"); break;
			}
		}
	}

	public void initFirePos()
	{
		for (int i = 0; i < fires.Count; i++)
		{
			// insideUnitCircle times 2 gives a point within radius 2, and the conversion from
			// Vector2 sets z to 0.
			fires[i].localPosition = Random.insideUnitCircle * 2;
		}
	}

	public override bool checkAnswer()
	{
		for (int i = 0; i < number.Length; i++)
		{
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
}
