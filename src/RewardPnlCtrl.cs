/*
 * Shows one reward per page, cycling through pages 0 to maxPage with the arrow buttons. DataMgr
 * decides whether each page is unlocked; unlocked pages show their object and a localized item
 * name, locked ones a placeholder. On page 2 a draggable plug is checked against an outlet
 * whenever a drag ends, switching an LED image on when they touch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using TMPro;
using DG.Tweening;

public class RewardPnlCtrl : PnlBase
{

    public Button closeBtn;
    public ScrollRect scrollRect;
    public ScrollRectPointerUp srPointerUp;

    public Collider2D outlet, LEDPlug;
    public GameObject lightPnl;
    public Image LEDImg;
    public Sprite offLEDSpr, onLEDSpr;

    public List<GameObject> rewardObj = new List<GameObject>();

    public GameObject unknownObj;
    public TextMeshProUGUI rewardTMP;
    public Button LBtn, RBtn;
    /// <summary>
    /// Zero-based page; with maxPage 3 there are four pages, labelled 1/4 to 4/4.
    /// </summary>
    public int crntPage;
    public int maxPage = 3;

    // Start is called before the first frame update
    void Start()
    {
        LBtn.OnClickAsObservable().Subscribe(x => {
            changeCrntPage(-1);
        });
        RBtn.OnClickAsObservable().Subscribe(x => {
            changeCrntPage(1);
        });
        closeBtn.OnClickAsObservable().Subscribe(x =>
        {
            closePnl();
        });
        // Only page 2 has the plug and outlet, so drag ends on other pages are ignored.
        srPointerUp.OnStopScroll.Where(x => crntPage == 2).
                 Subscribe(x =>
                 {
                     checkOverlap();
                 });
    }

    public override void setPnl()
    {
        crntPage = 0;
        updatePnl();

        this.gameObject.SetActive(true);
    }

    public void updatePnl()
    {
        // Recentres the scroll content on every page change.
        scrollRect.verticalNormalizedPosition = 0.5f;
        scrollRect.horizontalNormalizedPosition = 0.5f;

        if(SingletonMonoBehaviour<DataMgr>.Instance.checkRewardUnlocked(crntPage))
        {
            showRewardObj(crntPage);
            rewardTMP.SetText($"{Google2u.itemDB.Instance.GetRow("item" + crntPage)._name[SingletonMonoBehaviour<SaveMgr>.Instance.getLangIndex()]}\n{crntPage + 1}/{maxPage +1}");
        }
        else
        {
            showRewardObj(-1);
            rewardTMP.SetText($"???\n{crntPage + 1}/{maxPage + 1}");
        }
    }

    public void showRewardObj(int index)
    {
        // Any index outside rewardObj, including the -1 used for locked pages, shows only the
        // placeholder.
        if(index < 0 || rewardObj.Count <= index)
        {
            unknownObj.SetActive(true);
            for(int i=0; i < rewardObj.Count; i++)
            {
                rewardObj[i].SetActive(false);
            }
            return;
        }

        unknownObj.SetActive(false);
        for(int i=0; i < rewardObj.Count; i++)
        {
            if(index == 2)
            {
                // Opening page 2 starts with the LED off until the next drag end rechecks the
                // plug.
                LEDImg.sprite = offLEDSpr;
            }


            rewardObj[i].SetActive(i == index);
        }
    }

    public void changeCrntPage(int num)
    {
        crntPage += num;

        // Wraps both ways: with maxPage 3, going left from 0 gives 3 and going right from 3 gives
        // 0.
        if(crntPage < 0)
        {
            crntPage = maxPage;
        }

        if(crntPage > maxPage)
        {
            crntPage = 0;
        }

        updatePnl();
    }


    public void checkOverlap()
    {
        LEDImg.sprite = offLEDSpr;

        // Holds at most two overlapping colliders; any further overlaps are not reported.
        var overlaps = new Collider2D[2];
        LEDPlug.OverlapCollider(default(ContactFilter2D), overlaps);

        for (int i = 0; i < overlaps.Length; i++)
        {
            if (overlaps[i] != null)
            {
                // The LED lights only when the plug touches the outlet and the light panel is
                // active in the hierarchy.
                if (overlaps[i] == outlet && lightPnl.activeInHierarchy)
                {
                    LEDImg.sprite = onLEDSpr;
                }
            }
        }
    }
}
