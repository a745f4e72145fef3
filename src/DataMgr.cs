/*
 * Holds puzzle progress as a lock state and an opened-hint count per puzzle, indexed by crntPzlID.
 * Solving a puzzle marks it solved, unlocks the next regular puzzle and saves through SaveMgr. It
 * then shows either the final congratulation or the stage-clear dialog through ViewMgr. Video and
 * interstitial rewards from AdMgr open the next hint of the current puzzle. Analytics events go to
 * both Firebase and Unity Analytics with the 1-based stage number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;
using System;
using DG.Tweening;
using UniRx;
using System.Collections.Generic;

public class DataMgr : SingletonMonoBehaviour<DataMgr>
{
    public bool compFlg = false;    // 全部クリアフラグ

    /// <summary>
    /// Indices 0 to 15 unlock in sequence as puzzles are solved; 16 to 20 unlock by star count in
    /// checkExPzlFlg.
    /// </summary>
    public static int maxPzlNum = 21;    // パズル総数
    public PzlFlgType[] pzlFlg = new PzlFlgType[maxPzlNum];    // 開放状況
    public int[] hintFlg = new int[maxPzlNum];      // 開放済のヒント本数

    /// <summary>
    /// 1-based number for analytics, e.g. crntPzlID 0 reports stage 1.
    /// </summary>
    private int StageNum { get { return crntPzlID + 1; } }
    public int crntPzlID;

    private Coroutine cFade;    // フェード用(コルーチンは個別に管理)

    private void Start()
    {
        // パズル1は初期開放状態にする
        if (pzlFlg[0] == PzlFlgType.Locked)
        {
            // Makes sure the first puzzle is playable when pzlFlg holds it as Locked.
            pzlFlg[0] = PzlFlgType.Unlocked;
        }

        // 広告報酬でヒントを開放
        SingletonMonoBehaviour<AdMgr>.Instance.OnVideoRewarded.Subscribe(x => SingletonMonoBehaviour<DataMgr>.Instance.openHint());
        SingletonMonoBehaviour<AdMgr>.Instance.OnInterRewarded.Subscribe(x => SingletonMonoBehaviour<DataMgr>.Instance.openHint());
    }

    public void pzlSolved()
    {
        // After the last puzzle nextID equals maxPzlNum, which unlockPzlFlg ignores through its
        // range check.
        int nextID = crntPzlID + 1;

        // 初見クリアかどうか
        bool firstFlg = (pzlFlg[crntPzlID] != PzlFlgType.Solved);

        // 開放状況の記録
        setPzlFlg(crntPzlID, PzlFlgType.Solved);

        // 次のパズル開放
        unlockPzlFlg(nextID);



        // セーブ
        SingletonMonoBehaviour<SaveMgr>.Instance.safeSave();

        // 先にダイアログ表示
        if (nextID == maxPzlNum)
        {
            // Only reached when crntPzlID is 20, the last puzzle.
            SingletonMonoBehaviour<ViewMgr>.Instance.okDialogPnl.setPnl(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("MSG_Congrats"), null);

            // クリア表示だけ個別処理
            SingletonMonoBehaviour<ViewMgr>.Instance.pzlPnls[SingletonMonoBehaviour<DataMgr>.Instance.crntPzlID].setPnl();

        }
        else
        {
            // nextID equals the solved puzzle's 1-based number, so solving index 2 shows 3.
            SingletonMonoBehaviour<ViewMgr>.Instance.showStageClearDialog(string.Format(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("MSG_Solved_int"), nextID), firstFlg);
        }

        // 初見ならアナリティクス送信
        if (firstFlg)
        {
            // Only a first clear is logged, so replays don't count twice.
            logPuzzleSolved();
        }
    }

    public void showNextPzl()
    {
        int nextID = crntPzlID + 1;

        SingletonMonoBehaviour<ViewMgr>.Instance.showPzl(nextID, null);
    }


    // パズルの開放状況を確認
    public PzlFlgType getPzlFlg(int pzlIndex)
    {
        // Out-of-range indices read as Locked rather than throwing.
        if (pzlIndex < 0 || pzlFlg.Length <= pzlIndex)
        {
            return PzlFlgType.Locked;
        }

        return pzlFlg[pzlIndex];
    }

    // パズルの開放状況を設定
    public void setPzlFlg(int pzlIndex, PzlFlgType flg)
    {
        if (pzlIndex < 0 || pzlFlg.Length <= pzlIndex)
        {
            return;
        }

        pzlFlg[pzlIndex] = flg;
    }

    public void unlockPzlFlg(int pzlIndex)
    {
        if (pzlIndex < 0 || pzlFlg.Length <= pzlIndex)
        {
            return;
        }

        // Only indices below 16 unlock here, so solving puzzle 15 leaves 16 Locked.
        if (pzlIndex < 16 && pzlFlg[pzlIndex] == PzlFlgType.Locked)
        {
            pzlFlg[pzlIndex] = PzlFlgType.Unlocked;
        }
    }

    // EXパズル開放状況チェック
    public void checkExPzlFlg(int index)
    {
        int starNum = getStarNum();
        // Needs 4 stars per step past 15, e.g. index 16 needs 4 and index 20 needs 20.
        int reqStarNum = (index - 15) * 4;

        if (pzlFlg[index] == PzlFlgType.Locked && starNum >= reqStarNum)
        {
            pzlFlg[index] = PzlFlgType.Unlocked;
        }
    }

    // 最後のパズル開放状況確認
    public bool checkLastStageFlg()
    {
        return (pzlFlg[maxPzlNum - 1] == PzlFlgType.Solved);
    }

    // 解除率
    public string getCompleteRateStr()
    {
        int count = pzlFlg.Count(x => x == PzlFlgType.Solved);
        // E.g. 10 of 21 solved gives 47.6, which N0 rounds to "48".
        float rate = 100f * count / pzlFlg.Length;

        string str = rate.ToString("N0");

        // 100%の時だけ「%」でごまかす(コンプフラグ立つまでは表示は99%)
        if (count == maxPzlNum)
        {
            // With all 21 solved the text stays "99" until compFlg is set.
            if (compFlg)
            {
                str = "100";
            }
            else
            {
                str = "99";
            }
        }
        // Adds a rich-text size tag that shows the percent sign at 80%.
        str += "<size=80%> %";

        return str;
    }

    // 報酬解放状況確認(報酬…EXパズル開放フラグチェック)
    public bool checkRewardUnlocked(int rewardIndex)
    {
        // Reward 0 maps to puzzle 16, so rewardIndex must be 0 to 4.
        int pzlIndex = rewardIndex + 16;
        return (pzlFlg[pzlIndex] == PzlFlgType.Solved);
    }

    // 星の個数確認(ExPzl開放条件確認用)
    public int getStarNum()
    {
        // Each solved puzzle counts as one star, extra puzzles included.
        return pzlFlg.Count(x => x == PzlFlgType.Solved);
    }

    // 現在のヒントフラグを取得
    public int getCrntHintFlg()
    {
        return hintFlg[crntPzlID];
    }

    // 次のヒント開放
    public void openHint()
    {
        // The count is capped at 2; a call at 2 still shows the panel, saves and logs.
        hintFlg[crntPzlID]++;
        if (hintFlg[crntPzlID] > 2)
        {
            hintFlg[crntPzlID] = 2;
        }

        SingletonMonoBehaviour<ViewMgr>.Instance.showHintPnl();

        // セーブ
        SingletonMonoBehaviour<SaveMgr>.Instance.safeSave();

        // アナリティクス送信
        logGetHint();
    }

    #region アナリティクス


    // パズル開始
    public void logStartPuzzle()
    {
        string eventName = "puzzle_start";
        string paramName = "stage";
        Firebase.Analytics.FirebaseAnalytics.LogEvent(eventName, paramName, StageNum);
        var eventParam = new Dictionary<string, object>() { { paramName, StageNum} };
        UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventParam);
    }


    // パズルクリア
    public void logPuzzleSolved()
    {
        string eventName = "puzzle_solved";
        string paramName = "stage";
        Firebase.Analytics.FirebaseAnalytics.LogEvent(eventName, paramName, StageNum);
        var eventParam = new Dictionary<string, object>() { { paramName, StageNum } };
        UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventParam);
    }

    // ヒント取得
    public void logGetHint()
    {
        string eventName = "get_hint";
        // Logs the hint count after the increment.
        Firebase.Analytics.FirebaseAnalytics.LogEvent(eventName, new Firebase.Analytics.Parameter("stage", StageNum), new Firebase.Analytics.Parameter("hint", hintFlg[crntPzlID]));
        var eventParam = new Dictionary<string, object>() { { "stage", StageNum }, { "hint", hintFlg[crntPzlID] } };
        UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventParam);
    }

    // ゲーム全部クリア
    public void logCompGame()
    {
        string eventName = "comp_game";
        string paramName = "compFlg";
        Firebase.Analytics.FirebaseAnalytics.LogEvent(eventName, paramName, "comp");
        var eventParam = new Dictionary<string, object>() { { paramName, compFlg } };
        // The Unity payload carries compFlg as a bool, while Firebase gets the fixed string
        // "comp".
        UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventParam);
    }
    #endregion
    #region デバッグ用

    /// <summary>
    /// Marks every puzzle solved in memory only; nothing is saved here.
    /// </summary>
    [ContextMenu("Solve all stage")]
    public void solveAllStage()
    {
        for (int i = 0; i < pzlFlg.Length; i++)
        {
            pzlFlg[i] = PzlFlgType.Solved;
        }
    }
    #endregion

}
