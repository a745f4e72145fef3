/*
 * Language settings panel: each button's list index is passed to SaveMgr.changeLang, then a
 * localized restart notice is shown and the panel closes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using TMPro;
using DG.Tweening;

public class SettingsPnlCtrl : PnlBase
{
    public List<Button> langBtns = new List<Button>();
    public Button closeBtn;


    // Start is called before the first frame update
    void Start()
    {
        closeBtn.OnClickAsObservable().Subscribe(x => {
            closePnl();
        });

        for (int i = 0; i < langBtns.Count; i++)
        {
            // Copies the loop index so each subscription keeps its own button's value instead of
            // the final count.
            var j = i;
            langBtns[j].OnClickAsObservable().Subscribe(x => {
                SingletonMonoBehaviour<SaveMgr>.Instance.changeLang(j);

                SingletonMonoBehaviour<ViewMgr>.Instance.showOkDialog(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("UI_RestartApp"));
                closePnl();
            });
        }
    }
}
