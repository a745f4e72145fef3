/*
 * Four digit boxes that each step from 0 to 9 and wrap back to 0 on click. Clicks are ignored once
 * solved. checkAnswer sets isSolved only when every digit equals the fixed answer, and
 * solveForDebug writes those digits without setting isSolved.
 */
using UniRx;

public class ColorCalcCtrl : PzlBase
{
	public int[] number = new int[4];
	/// <summary> 答え </summary>
	int[] answer = new int[] { 3, 4, 0, 2 };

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
			// Overwritten at once by updateBoxBtns, which shows the same text.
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
