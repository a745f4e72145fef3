/*
 * Stage selection panel that routes each button by its list index: 0–15 are regular puzzles, 16–19
 * extra puzzles and 20 onward the final puzzle. updatePnl shows the total star count and sets each
 * button's lock and star icons from DataMgr's puzzle flags. A locked regular stage only shows a
 * message. Extra and final stages unlock on a press once enough stars are collected, which saves
 * and refreshes the panel. Any unlocked stage opens through ViewMgr.showPzl with initPnl passed
 * along.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using TMPro;
using DG.Tweening;

public class StageSelPnlCtrl : PnlBase
{
    public List<StageSelBtnCtrl> stageBtns = new List<StageSelBtnCtrl>(); //0-15:通常パズル, 16-19:追加, 20:最終

    public Button closeBtn;
    public TextMeshProUGUI starNumTMP;

    void Start()
    {
        for(int i=0; i < stageBtns.Count; i++)
        {
            // Captured per button so each click routes by that button's own index.
            var j = i;
            stageBtns[j].OnClick.Subscribe(x =>
            {
                if (j < 16)
                {
                    stageBtnPressed(j);
                    return;
                }

                if(j < 20)
                {
                    exStageBtnPressed(j);
                    return;
                }

                finalStageBtnPressed(j);
                return;
            });
        }

        closeBtn.OnClickAsObservable().Subscribe(x => {
            closePnl();
        });
    }

    public override void setPnl()
    {
        updatePnl();
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// The default -1 only refreshes and shows the panel; any other value must be a valid button
    /// index, whose star is then punched.
    /// </summary>
    public void highlightPnl(int index = -1)
    {
        setPnl();

        if(index != -1)
        {
            stageBtns[index].highlightStar();
        }
        
    }

    public void updatePnl()
    {
        starNumTMP.SetText($"<sprite=25>{SingletonMonoBehaviour<DataMgr>.Instance.getStarNum()}");

        for (int i = 0; i < stageBtns.Count; i++)
        {
            // Flags other than these three leave the button as it was.
            switch(SingletonMonoBehaviour<DataMgr>.Instance.getPzlFlg(i))
            {
                case PzlFlgType.Locked:
                    stageBtns[i].showLockImg(true);
                    stageBtns[i].showStarImg(false);
                    break;

                case PzlFlgType.Unlocked:
                    stageBtns[i].showLockImg(false);
                    stageBtns[i].showStarImg(false);
                    break;

                case PzlFlgType.Solved:
                    stageBtns[i].showLockImg(false);
                    stageBtns[i].showStarImg(true);
                    break;
            }
        }
    }

    public void stageBtnPressed(int index)
    {
        var flg = SingletonMonoBehaviour<DataMgr>.Instance.getPzlFlg(index);

        if (flg == PzlFlgType.Locked)
        {
            SingletonMonoBehaviour<ViewMgr>.Instance.showMsg(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("MSG_SolvePrevPuzzle"));
            return;
        }

        SingletonMonoBehaviour<ViewMgr>.Instance.showPzl(index, initPnl);
    }


    public void exStageBtnPressed(int index)
    {
        var flg = SingletonMonoBehaviour<DataMgr>.Instance.getPzlFlg(index);
        var starNum = SingletonMonoBehaviour<DataMgr>.Instance.getStarNum();
        // Extra stages need four more stars per step: index 16 needs 4, 17 needs 8 and 19 needs
        // 16.
        var reqStarNum = (index - 15) * 4;

        if (flg == PzlFlgType.Locked)
        {
            // Unlocking uses up the press: the flag is updated and saved and the panel redrawn,
            // and the stage opens only on a later press.
            if (starNum >= reqStarNum)
            {
                SingletonMonoBehaviour<DataMgr>.Instance.checkExPzlFlg(index);
                SingletonMonoBehaviour<SaveMgr>.Instance.safeSave();

                updatePnl();
                SingletonMonoBehaviour<ViewMgr>.Instance.showMsg(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("MSG_PuzzleUnlocked"));

                return;
            }
            else
            {
                // The required count is formatted into the localized message.
                SingletonMonoBehaviour<ViewMgr>.Instance.showMsg(string.Format(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("MSG_ReqStarNum_int"), reqStarNum));
                return;
            }
        }

        SingletonMonoBehaviour<ViewMgr>.Instance.showPzl(index, initPnl);
    }

    public void finalStageBtnPressed(int index)
    {
        var flg = SingletonMonoBehaviour<DataMgr>.Instance.getPzlFlg(index);
        var starNum = SingletonMonoBehaviour<DataMgr>.Instance.getStarNum();
        // The final stage has a fixed requirement of 20 stars instead of the per-index formula.
        var reqStarNum = 20;

        if (flg == PzlFlgType.Locked)
        {
            if (starNum >= reqStarNum)
            {
                SingletonMonoBehaviour<DataMgr>.Instance.checkExPzlFlg(index);
                SingletonMonoBehaviour<SaveMgr>.Instance.safeSave();

                updatePnl();
                SingletonMonoBehaviour<ViewMgr>.Instance.showMsg(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("MSG_PuzzleUnlocked"));

                return;
            }
            else
            {
                SingletonMonoBehaviour<ViewMgr>.Instance.showMsg(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("MSG_SolveAllPuzzle"));
                return;
            }
        }

        SingletonMonoBehaviour<ViewMgr>.Instance.showPzl(index, initPnl);
        return;
    }



    /// <summary>
    /// Rebuilds stageBtns from the StageBtns, ExStageBtns and FinalStage children in that order,
    /// which must line up with the index ranges the click routing expects.
    /// </summary>
    [ContextMenu ("ResetInspector")]
    public void resetInspector()
    {
        UtilityMgr.SetAllChildToList(transform.Find("StageBtns"), stageBtns);
        UtilityMgr.AddAllChildToList(transform.Find("ExStageBtns"), stageBtns);
        UtilityMgr.AddAllChildToList(transform.Find("FinalStage"), stageBtns);
    }
}
