/*
 * Central view controller for the title screen, puzzle screens, menus and dialogs. Start wires the
 * buttons to their handlers and records the first already-active puzzle panel as DataMgr's current
 * puzzle. showTitle and showPzl run a fade coroutine kept in cFade: the overlay fades in, canvases
 * and panels are swapped while it is opaque, then it fades out. DataMgr's crntPzlID indexes
 * pzlPnls and drives answer checks, resets, hints and stage-clear follow-ups.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using DG.Tweening;
using TMPro;
using System;
using System.Collections;
using System.Collections.Generic;
using Google2u;

public class ViewMgr : SingletonMonoBehaviour<ViewMgr>
{
    //共通UI
    [Header("Common UI")]
    public Button resetBtn;
    public Button checkBtn;
    public Button menuBtn;
    public Button stageBtn;
    public Button hintBtn;
    public Button langBtn;

    /// <summary>
    /// showMenu pairs menuBtns and menuPnls by index, so button i toggles panel i.
    /// </summary>
    public List<MenuBtnCtrl> menuBtns = new List<MenuBtnCtrl>();
    public List<PnlBase> menuPnls = new List<PnlBase>();
    
    public StageSelPnlCtrl stageSelPnl;
    public MsgPnlCtrl msgPnl;
    public ConfigPnlCtrl configPnl;
    public SettingsPnlCtrl settingsPnl;
    public ResetPnlCtrl resetPnl;
    public RewardPnlCtrl rewardPnl;
    public SharePnlCtrl sharePnl;
    public GetRewardPnlCtrl getRewardPnl;
    public OkDialogPnlCtrl okDialogPnl;
    public HintPnlCtrl hintPnl;

    //最後のパズルを解いたときの機能追加
    public TextMeshProUGUI compRateTMP;

    [Header("Canvas")]
    public GameObject TitleUI;
    public GameObject PzlUI;

    //パズルUI
    [Header("Puzzle Pnls")]
    public List<PzlBase> pzlPnls = new List<PzlBase>();

    //タイトルUI
    [Header("Title UI")]
    public LongPressBtnCtrl startBtn;
    public GameObject hiddenSpr;

    //パズル、シーン切り替えのUIフェード
    [Header("Fade UI")]
    public CanvasGroup fadeImg;
    Coroutine cFade;

    void Start()
    {
        for (int i = 0; i < menuBtns.Count; i++)
        {
            // A C# for-loop variable is shared across iterations, so capturing i directly would
            // make every tab call showMenu(menuBtns.Count).
            int index = i;
            menuBtns[index].OnClick.Subscribe(x =>
            {
                showMenu(index);
            });
        }

        //タイトルボタンが長押しされたとき
        startBtn.OnLongPress.Subscribe(x =>
        {
            // Only a true long press with every stage solved opens the share panel; every other
            // case opens stage select.
            if (x && SingletonMonoBehaviour<DataMgr>.Instance.checkLastStageFlg()) //全パズルを解いたとき、専用画面
            {
                sharePnl.setPnl();

                // compFlg is tested before it is set true, so logCompGame runs only the first time
                // completion is reached.
                if (!SingletonMonoBehaviour<DataMgr>.Instance.compFlg)
                {
                    //初回だけログに送る
                    SingletonMonoBehaviour<DataMgr>.Instance.logCompGame();
                }
                SingletonMonoBehaviour<DataMgr>.Instance.compFlg = true;

                updateTitleUI(); //クリア率表示を更新
                SingletonMonoBehaviour<SaveMgr>.Instance.safeSave();
            }
            else
            {
                stageSelPnl.setPnl();
            }
        });

        //設定
        menuBtn.OnClickAsObservable().Subscribe(x =>
        {
            configPnl.setPnl();
            if (stageSelPnl.IsActive)
            {
                stageSelPnl.closePnl();
            }
        });
        stageBtn.OnClickAsObservable().Subscribe(x =>
        {
            stageSelPnl.setPnl();
        });

        //リセット
        resetBtn.OnClickAsObservable().Subscribe(x =>
        {
            resetCrntPzl();
        });

        //回答チェック
        checkBtn.OnClickAsObservable().Subscribe(x =>
        {
            checkCrntPzlAnswer();
        });

        //ヒント
        hintBtn.OnClickAsObservable().Subscribe(x =>
        {
            showHintPnl();
        });

        //言語変更
        langBtn.OnClickAsObservable().Subscribe(x =>
        {
            settingsPnl.setPnl();
        });

        //起動時のcurrentパズルを設置
        for (int i = 0; i < pzlPnls.Count; i++)
        {
            // If no puzzle panel starts active, crntPzlID keeps the value DataMgr already holds.
            if (pzlPnls[i].IsActive)
            {
                SingletonMonoBehaviour<DataMgr>.Instance.crntPzlID = i;
                break;
            }
        }

        PzlUI.SetActive(false); //最初はパズルUI非表示
    }

    //メニュー画面を開く ※常に開いているメニュー画面なし
    public void showMenu(int index)
    {
        // An out-of-range index is only logged and the loops still run with it, so -1 turns every
        // tab off and closes every panel.
        if ((index < 0) || (menuPnls.Count <= index))
        {
            Debug.Log("wrong menu index:" + index);
        }
        for (int i = 0; i < menuBtns.Count; i++)
        {
            if (i == index)
            {
                if (menuBtns[i].IsOn)
                {
                    // Pressing a tab that is already on clears index, so the panel loop closes
                    // everything; clicking tab 2 twice opens panel 2 and then closes it.
                    index = -1; //二度押ししたとき
                    menuBtns[i].IsOn = false;
                }
                else
                {
                    menuBtns[i].IsOn = true; //ボタンに背景表示
                }
            }
            else
            {
                menuBtns[i].IsOn = false; //ボタンに背景表示
            }
        }
        for (int i = 0; i < menuPnls.Count; i++)
        {
            if (i == index)
            {
                menuPnls[i].setPnl();
            }
            else
            {
                menuPnls[i].initPnl();
            }
        }
    }

    //タイトル表示
    public void showTitle(Action action = null)
    {
        if (cFade != null) { StopCoroutine(cFade); }
        cFade = StartCoroutine(showTitleAsync(action));
    }
    IEnumerator showTitleAsync(Action action)
    {
        // One second to fade to opaque, the swap while covered, then one second back, about two
        // seconds in total.
        float duration = 1f;
        showFadeImg(true, duration);
        yield return new WaitForSeconds(duration);
        TitleUI.SetActive(true);

        updateTitleUI();

        PzlUI.SetActive(false);
        // action runs after the puzzle canvas is hidden and before the title music starts.
        if (action != null) action();
        SingletonMonoBehaviour<AudioMgr>.Instance.playBGM(0);

        showFadeImg(false, duration);
        yield return new WaitForSeconds(duration);
    }

    //タイトルのUIを更新
    public void updateTitleUI()
    {
        compRateTMP.SetText(SingletonMonoBehaviour<DataMgr>.Instance.getCompleteRateStr()); //最後のパズルを解いたときの処理
        if (SingletonMonoBehaviour<DataMgr>.Instance.checkLastStageFlg())
        {
            hiddenSpr.SetActive(true);
        }
        else
        {
            hiddenSpr.SetActive(false);
        }
    }

    //パズルUI表示
    public void showPzl(int pzlID, Action action = null)
    {
        if (cFade != null) { StopCoroutine(cFade); }
        cFade = StartCoroutine(showPzlAsync(pzlID, action));
    }
    IEnumerator showPzlAsync(int pzlID, Action action = null)
    {
        // An invalid ID exits before any fade begins, so the screen does not change.
        if ((pzlID < 0) || (pzlPnls.Count <= pzlID))
        {
            yield break;
        }

        float duration = 0.5f;
        showFadeImg(true, duration);
        yield return new WaitForSeconds(duration);
        if (TitleUI.activeSelf) TitleUI.SetActive(false); //タイトルを閉じる
        if (!PzlUI.activeSelf) PzlUI.SetActive(true);
        if (action != null) action();

        //すべてのパズル画面を閉じる
        for (int i = 0; i < pzlPnls.Count; i++)
        {
            // Every active puzzle panel is hidden, including pzlID itself during a reset, before
            // the target is opened again.
            if (pzlPnls[i].IsActive)
            {
                pzlPnls[i].initPnl();
            }
        }

        //パズル画面を開く
        pzlPnls[pzlID].setPnl();

        SingletonMonoBehaviour<AudioMgr>.Instance.playBGM(1);

        // After this yield, Start has run on the newly activated panel's components before
        // resetPuzzle is called.
        yield return null; //1フレーム待機

        pzlPnls[pzlID].resetPuzzle();

        // crntPzlID changes only after the reset, so code reading it during the fade-in still sees
        // the previous puzzle.
        SingletonMonoBehaviour<DataMgr>.Instance.crntPzlID = pzlID;

        SingletonMonoBehaviour<DataMgr>.Instance.logStartPuzzle();

        msgPnl.hidePnl();
        showFadeImg(false, duration);
        yield return new WaitForSeconds(duration);
    }

    //現在のパズルの回答を処理
    public void checkCrntPzlAnswer()
    {
        if (pzlPnls[SingletonMonoBehaviour<DataMgr>.Instance.crntPzlID].checkAnswer())
        {
            // A correct answer requests the Correct sound and calls pzlSolved; a wrong one shows
            // the localized MSG_WrongAnswer text.
            SingletonMonoBehaviour<AudioMgr>.Instance.requestSfx(SfxType.Correct);
            SingletonMonoBehaviour<DataMgr>.Instance.pzlSolved();
        }
        else
        {
            showMsg(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("MSG_WrongAnswer"));
        }
    }

    //現在のパズルをリセット
    public void resetCrntPzl()
    {
        // A reset reloads the current puzzle through the full showPzl transition, including
        // resetPuzzle.
        SingletonMonoBehaviour<ViewMgr>.Instance.showPzl(SingletonMonoBehaviour<DataMgr>.Instance.crntPzlID);
    }

    //UIフェード
    public void showFadeImg(bool isOn, float duration)
    {
        if (isOn)
        {
            // The overlay blocks raycasts as soon as the fade starts, so clicks stop during the
            // transition.
            fadeImg.gameObject.SetActive(true);
            fadeImg.blocksRaycasts = true;
            fadeImg.DOFade(1, duration);
        }
        else
        {
            fadeImg.blocksRaycasts = false;
            // Raycasts are released at once, but the overlay is deactivated only when the fade-out
            // tween completes.
            fadeImg.DOFade(0, duration).OnComplete(() => fadeImg.gameObject.SetActive(false));
        }
    }

    //メッセージパネルにテキストを入れる
    public void showMsg(string str)
    {
        msgPnl.setPnl(str, 2f, 0f);
    }

    //ステージクリア時のダイアログ表示
    public void showStageClearDialog(string str, bool isFirstTime)
    {
        // The chosen method is handed to the dialog as its callback; a first clear leads to the
        // reward flow, and a repeat clear only highlights the stage.
        if (isFirstTime)
            okDialogPnl.setPnl(str, showStageSelWithReward);
        else
            okDialogPnl.setPnl(str, showStageSelWithHighlight);
    }

    public void showStageSelWithReward()
    {
        int crntPzlID = SingletonMonoBehaviour<DataMgr>.Instance.crntPzlID;
        // Only puzzle IDs 16 to 19 open a reward, mapped to reward indexes 0 to 3, so puzzle 18
        // opens reward 2; every ID is still highlighted.
        if (16 <= crntPzlID && crntPzlID < 20)
            SingletonMonoBehaviour<ViewMgr>.Instance.getRewardPnl.setPnl(crntPzlID - 16);
        stageSelPnl.highlightPnl(crntPzlID);
    }
    public void showStageSelWithHighlight()
    {
        stageSelPnl.highlightPnl(SingletonMonoBehaviour<DataMgr>.Instance.crntPzlID);
    }

    //パズルに関係ないOkダイアログ
    public void showOkDialog(string str)
    {
        okDialogPnl.setPnl(str, null);
    }

    public void showHintPnl()
    {
        var dat = PzlDB.Instance.GetRow("pzl" + SingletonMonoBehaviour<DataMgr>.Instance.crntPzlID);
        string str = String.Empty;

        str += "<#f60><size=140%><u>Hint 1</u></size></color>\n";
        // Hints are revealed by level: a getCrntHintFlg value of 0 shows "???" twice, 1 reveals
        // only the first hint, and 2 or more reveals both, each in the saved language.
        if (SingletonMonoBehaviour<DataMgr>.Instance.getCrntHintFlg() > 0) str += dat._firstHint[SingletonMonoBehaviour<SaveMgr>.Instance.getLangIndex()];
        else str += "???";

        str += "\n\n<#f60><size=140%><u>Hint 2</u></size></color>\n";
        if (SingletonMonoBehaviour<DataMgr>.Instance.getCrntHintFlg() > 1) str += dat._secondHint[SingletonMonoBehaviour<SaveMgr>.Instance.getLangIndex()];
        else str += "???";

        hintPnl.setPnl(str);
    }

    [ContextMenu("ResetInspector")]
    public void resetInspector()
    {
        //Puzzleのサブパネル
        UtilityMgr.SetAllChildToList<PzlBase>(PzlUI.transform, pzlPnls);
    }

    public void OnLoad()
    {
        updateTitleUI(); //セーブデータ読み込み後にタイトルUIを更新
    }
}
