/*
 * A code-guessing puzzle. Number buttons append their index as a digit until the entry is as long
 * as answer, and repeated digits are rejected. A full entry is graded by checkOX, which marks each
 * digit as in place, present elsewhere or absent; hard mode shows only the count of each mark. The
 * clear button resets the entry, and checkAnswer sets isSolved on an exact match.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UniRx;

public class CodeBreakCtrl : PzlBase
{
	/// <summary> 答え </summary>
	public int[] answer = new int[4];

	List<int> number = new List<int>();

	public List<Button> numBtns = new List<Button>();

	public TextMeshProUGUI oxTMP;
	public TextMeshProUGUI dispTMP;

	public Button clearBtn;

	public bool hardMode;

	private void Start()
	{
		for (int i = 0; i < numBtns.Count; i++)
		{
			int index = i;
			numBtns[index].OnClickAsObservable()
				.Where(x => !isSolved)
				.Subscribe(x => btnPressed(index));
		}

		clearBtn
			.OnClickAsObservable()
			.Subscribe(x => clearBtnPressed());

		resetPuzzle();
	}

	public void btnPressed(int index)
	{
		// Once the entry is full, further digits are ignored until it is cleared.
		if (number.Count >= answer.Length)
		{
			return;
		}

		if (number.Contains(index))
		{
			SingletonMonoBehaviour<ViewMgr>.Instance.showMsg(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("MSG_SameNumber"));
			return;
		}

		number.Add(index);
		// Digits are joined with no separator, so 3, 0, 7 shows as 307.
		dispTMP.SetText(string.Join(string.Empty, number));

		if (number.Count == answer.Length)
		{
			checkOX();
		}
	}

	public void clearBtnPressed()
	{
		resetPuzzle();
	}
	
	public void checkOX()
	{
		// 表示を作る
		string oxStr = string.Empty;

		// [0]:〇, [1]:△, [2]:×
		int[] oxCount = new int[3];

		// For example, with answer 1234 and entry 2139, 2 and 1 are present elsewhere, 3 is in
		// place and 9 is absent.
		for (int i = 0; i < number.Count; i++)
		{
			if (number[i] == answer[i])
			{
				oxStr += "<#08f><sprite=5 tint></color>";
				oxCount[0]++;
				continue;
			}
			else if (answer.Contains(number[i]))
			{
				oxStr += "<#f80><sprite=6 tint></color>";
				oxCount[1]++;
				continue;
			}

			oxStr += "<#888><sprite=7 tint></color>";
			oxCount[2]++;
		}

		// ハードモードは記号ごとの個数のみ表示
		if (hardMode)
		{
			// This shows counts only; the example above gives 1 in place, 2 elsewhere and 1
			// absent.
			oxTMP.SetText(string.Format("<#08f><sprite=5 tint></color>{0}<#f80><sprite=6 tint></color>{1}<#888><sprite=7 tint></color>{2}",
				oxCount[0], oxCount[1], oxCount[2]));
		}
		else
		{
			oxTMP.SetText(oxStr);
		}
	}

	public override void resetPuzzle()
	{
		oxTMP.SetText(string.Empty);
		dispTMP.SetText(string.Empty);
		number.Clear();
		isSolved = false;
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
		if (number.Count != answer.Length)
		{
			return false;
		}

		for (int i = 0; i < number.Count; i++)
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
		clearBtnPressed();
		// Feeding the answer through btnPressed makes the last digit trigger checkOX. The answer
		// digits must be distinct, or btnPressed rejects the repeat.
		for (int i = 0; i < answer.Length; i++)
		{
			btnPressed(answer[i]);
		}
		updateBoxBtns();
	}
}
