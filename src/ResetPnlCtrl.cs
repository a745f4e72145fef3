/*
 * Controls the options panel with volume settings, a data reset and a link to other apps. setPnl
 * hides both sub-panels and fills every label with a localized string before showing the panel,
 * and Start wires each button to open, close or confirm one of them.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using TMPro;
using DG.Tweening;


public class ResetPnlCtrl : PnlBase
{
    public TextMeshProUGUI othersLabelTMP;
    public Button closeBtn, volumeBtn, resetBtn, otherAppsBtn, resetOKBtn, resetNGBtn, confirmCloseBtn, volumeCloseBtn;
    public TextMeshProUGUI volumeTMP, resetTMP, otherAppsTMP, confirmTMP;
    public GameObject volumePnl, resetConfirmPnl;

    // Start is called before the first frame update
    void Start()
    {
        closeBtn.OnClickAsObservable().Subscribe(x => {
            closePnl();
        });
        volumeBtn.OnClickAsObservable().Subscribe(x => {
            showVolumePnl();
        });
        resetBtn.OnClickAsObservable().Subscribe(x => {
            showResetConfirmPnl();
        });
        otherAppsBtn.OnClickAsObservable().Subscribe(x => {
            openAppListURL();
        });
        resetOKBtn.OnClickAsObservable().Subscribe(x => {
            // The panel closes first, then all save data is deleted and an OK dialog is shown
            // whose callback, resetDone, quits the app, so play cannot continue on the wiped data.
            closePnl();

            SingletonMonoBehaviour<SaveMgr>.Instance.deleteAllSaveData();
            SingletonMonoBehaviour<ViewMgr>.Instance.okDialogPnl.setPnl(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("UI_ResetDone"), resetDone);
        });
        // Declining and the confirm panel's close button both just hide the confirmation, leaving
        // save data untouched.
        resetNGBtn.OnClickAsObservable().Subscribe(x => {
            showResetConfirmPnl(false);
        });
        confirmCloseBtn.OnClickAsObservable().Subscribe(x => {
            showResetConfirmPnl(false);
        });
        volumeCloseBtn.OnClickAsObservable().Subscribe(x => {
            showVolumePnl(false);
        });
    }

    public override void setPnl()
    {
        // Sub-panels are hidden on every open so one left visible from a previous visit does not
        // reappear.
        volumePnl.SetActive(false);
        resetConfirmPnl.SetActive(false);

        othersLabelTMP.SetText(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("UI_Others"));
        volumeTMP.SetText(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("UI_VolumeSettings"));
        resetTMP.SetText(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("UI_Reset"));
        otherAppsTMP.SetText(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("UI_OtherApps"));
        confirmTMP.SetText(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("UI_ResetConfirm"));

        this.gameObject.SetActive(true);
    }

    private void showVolumePnl(bool isOn = true)
    {
        volumePnl.SetActive(isOn);
    }

    private void showResetConfirmPnl(bool isOn = true)
    {
        resetConfirmPnl.SetActive(isOn);
    }


    public void resetDone()
    {
        SingletonMonoBehaviour<GameMgr>.Instance.quitApp();
    }


    private void openAppListURL()
    {
        // Opens a fixed developer store listing outside the app.
        Application.OpenURL("https://play.google.com/store/apps/developer?id=TorveRia");
    }
}
