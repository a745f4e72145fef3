/*
 * Four digit boxes that each step from 0 to 9 and wrap back to 0 on click, checked against answer.
 * Because answer is public, the inspector can override the default. checkAnswer sets isSolved only
 * on a full match, and clicks are ignored once it is set.
 */
using UniRx;

public class GhostWeightCtrl : PzlBase
{
	public int[] number = new int[4];
	/// <summary> 答え </summary>
	public int[] answer = new int[] { 7, 2, 0, 0 };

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

	public void btnPressed(int index)
	{
		number[index]++;
		// Wraps so that 9 steps to 0 rather than 10.
		if (number[index] > 9)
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
		updateBoxBtns();
	}

	public void updateBoxBtns()
	{
		for (int i = 0; i < boxBtns.Count; i++)
		{
			boxBtns[i].setTMP(number[i].ToString());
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
