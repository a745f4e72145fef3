/*
 * Runs a four-letter dial lock. Each box button steps its own slot through A to Z, and the box
 * labels are redrawn from the slot indices after every change. Taps are ignored once checkAnswer
 * has matched every slot and set isSolved, until resetPuzzle sets every slot back to A.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using System;
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.Linq;

public class HiddenKeyCtrl : PzlBase
{
    public List<string> Alphabet = new List<string> { "A", "B", "C", "D", "E", "F",
                                                      "G", "H", "I", "J", "K", "L",
                                                      "M", "N", "O", "P", "Q", "R",
                                                      "S", "T", "U", "V", "W", "X",
                                                      "Y", "Z", };
    /// <summary>
    /// Each slot holds an index into Alphabet, not a letter, so both the labels and the answer
    /// check go through Alphabet[word[i]].
    /// </summary>
    public int[] word = new int[4];

    public string[] answer = { "S", "F", "H", "K" };
    private void Start()
    {
        for (int i = 0; i < boxBtns.Count; i++)
        {
            var j = i;
            boxBtns[i].OnClick
                .Where(x => !isSolved)
                .Subscribe(x =>
                {
                    btnPressed(j);
                });

        }
        resetPuzzle();
    }

    public void btnPressed(int index)
    {
        word[index]++;
        // Wraps at Alphabet.Count: from Z at index 25 the next tap gives 26, which resets to 0,
        // which is A.
        if (word[index] >= Alphabet.Count) word[index] = 0;
        updateBoxBtns();
    }

    public override void resetPuzzle()
    {
        for (int i = 0; i < boxBtns.Count; i++)
        {
            word[i] = 0;
        }

        isSolved = false;
        updateBoxBtns();
    }

    public void updateBoxBtns()
    {
        for (int i = 0; i < boxBtns.Count; i++)
        {
            boxBtns[i].setTMP(Alphabet[word[i]]);
        }
    }

    public override bool checkAnswer()
    {
        for (int i = 0; i < word.Length; i++)
        {
            if (Alphabet[word[i]] != answer[i]) return false;
        }

        isSolved = true;
        return isSolved;
    }

    public override void solveForDebug()
    {
        for (int i = 0; i < word.Length; i++)
        {
            word[i] = Alphabet.FindIndex(x => x == answer[i]);
        }
        updateBoxBtns();
    }

}
