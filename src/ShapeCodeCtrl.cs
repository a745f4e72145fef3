/*
 * Runs a five-letter dial lock: each box button steps its slot through A to Z, and the labels are
 * redrawn from the slot indices. checkAnswer logs each compared letter pair to the console and
 * stops at the first mismatch. A full match sets isSolved, which blocks taps until resetPuzzle
 * sets every slot back to A.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using System;
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.Linq;

public class ShapeCodeCtrl : PzlBase
{
    public List<string> Alphabet = new List<string> { "A", "B", "C", "D", "E", "F",
                                                      "G", "H", "I", "J", "K", "L",
                                                      "M", "N", "O", "P", "Q", "R",
                                                      "S", "T", "U", "V", "W", "X",
                                                      "Y", "Z", };
    /// <summary>
    /// Indices into Alphabet, with five slots, one per box.
    /// </summary>
    public int[] word = new int[5];

    string[] answer = { "W", "H", "I", "T", "E" };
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
        // Z at index 25 steps to 26, which wraps back to 0, which is A.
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
            Debug.Log($"word:{Alphabet[word[i]]} answer{answer[i]}");
            if (Alphabet[word[i]] != answer[i]) return false;
        }

        isSolved = true;
        return isSolved;
    }

    public override void solveForDebug()
    {
        for (int i = 0; i < word.Length; i++)
        {
            // Looks up each answer letter's index in Alphabet, so updateBoxBtns draws it the same
            // way a player would reach it.
            word[i] = Alphabet.FindIndex(x => x == answer[i]);
        }
        updateBoxBtns();
    }

}
