/*
 * Runs a lights-out style grid: each click toggles the pressed tile and its neighbours in isOn,
 * then redraws every box button from that array. Start wires the clicks, allocates isOn to match
 * boxBtns and resets. Clicks are ignored once isSolved is true. checkAnswer marks the puzzle
 * solved only when every tile is on.
 */
using System.Linq;
using UnityEngine;
using UniRx;

public class AllOnCtrl : PzlBase
{
	public int clm = 3, row = 3;

	public bool[] isOn;

	private void Start()
	{
		for (int i = 0; i < boxBtns.Count; i++)
		{
			// The copy is needed because a for-loop variable is shared across iterations, so
			// capturing i directly would make every handler see boxBtns.Count.
			int index = i;
			boxBtns[index].OnClick
				.Where(x => !isSolved)
				.Subscribe(x => btnPressed(index));
		}
		isOn = new bool[boxBtns.Count];

		resetPuzzle();
	}

	/// <summary>
	/// ボタンが押されたら上下左右のオンオフを反転させる
	/// </summary>
	/// <param name="index"></param>
	public void btnPressed(int index)
	{
		// 指定番号と上下左右の番号を反転する
		isOn[index] = !isOn[index];

		for (int i = 0; i < 4; i++)
		{
			int neighborTile = UtilityMgr.GetNeighborTile(row, clm, index, i);
			// A value of -1 means there is no neighbour in that direction, so edge and corner
			// tiles toggle fewer cells.
			if (neighborTile != -1)
			{
				isOn[neighborTile] = !isOn[neighborTile];
			}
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
		// An empty isOn also counts as solved, since a count of 0 equals a length of 0.
		isSolved = isOn.Count(x => x) == isOn.Length;
		return isSolved;
	}

	public override void solveForDebug()
	{
		// This only lights the tiles and leaves isSolved unchanged.
		for (int i = 0; i < isOn.Length; i++)
		{
			isOn[i] = true;
		}
		updateBoxBtns();
	}
}
