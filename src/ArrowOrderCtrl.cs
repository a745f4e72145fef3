/*
 * Tracks a path through the tiles. The first click may be any tile; after that, only the tile
 * given by nextIndex[crntIndex] is accepted and lit. Clicking that next tile when it is already
 * lit runs checkAnswer, and a failed check resets the whole path. crntIndex is -1 whenever no tile
 * has been chosen yet.
 */
using System.Linq;
using UnityEngine;
using UniRx;

public class ArrowOrderCtrl : PzlBase
{
	public int clm = 3, row = 3;

	public bool[] isOn;

	public int crntIndex = -1;

	/// <summary>
	/// For each tile index, this holds the single tile allowed to follow it.
	/// </summary>
	int[] nextIndex = new int[] { 1, 9, 1, 15, 6, 7, 2, 11, 0, 10, 14, 8, 4, 5, 13, 12 };

	private void Start()
	{
		for (int i = 0; i < boxBtns.Count; i++)
		{
			int index = i;
			boxBtns[index].OnClick
				.Where(x => !isSolved)
				.Subscribe(x => btnPressed(index));
		}
		isOn = new bool[boxBtns.Count];

		resetPuzzle();
	}

	public void btnPressed(int index)
	{
		// The -1 start value lets any tile begin the path.
		if (crntIndex == -1)
		{
			isOn[index] = true;
			crntIndex = index;
		}
		else if (index == nextIndex[crntIndex])
		{
			// すでにオンならクリアチェック
			if (isOn[index])
			{
				// A success leaves isSolved true, which blocks further clicks through the filter
				// set up in Start.
				if (!checkAnswer())
				{
					// 不正解なら
					resetPuzzle();
				}
			}
			else
			{
				isOn[index] = true;
				crntIndex = index;
			}
		}
		else
		{
			// 矢印で指定されていないマスを押されても何もしない
			return;
		}

		updateBoxBtns();
	}

	public override void resetPuzzle()
	{
		for (int i = 0; i < boxBtns.Count; i++)
		{
			isOn[i] = false;
		}
		isSolved = false;
		// Returning crntIndex to -1 lets the next click start a new path anywhere.
		crntIndex = -1;

		updateBoxBtns();
	}

	public void updateBoxBtns()
	{
		for (int i = 0; i < boxBtns.Count; i++)
		{
			boxBtns[i].setImg(isOn[i]);
		}
	}

	public override bool checkAnswer()
	{
		isSolved = isOn.Count(x => x) == isOn.Length;
		return isSolved;
	}

	public override void solveForDebug()
	{
		for (int i = 0; i < isOn.Length; i++)
		{
			isOn[i] = true;
		}
		updateBoxBtns();
	}
}
