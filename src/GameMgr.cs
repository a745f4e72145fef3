/*
 * Boots the app: sets the frame rate and screen sleep, starts DOTween and has SaveMgr load the
 * latest save. Once isLoaded first turns true it updates the title UI, starts music 0 and hides
 * the loading panel. It also opens the settings panel and sets the language toggles.
 */
using UnityEngine;
using UniRx;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.UI;
using DG.Tweening;

public class GameMgr : SingletonMonoBehaviour<GameMgr>
{
    // プロパティ------------------------------
    public BoolReactiveProperty isLoaded = new BoolReactiveProperty(false);

    // inspector設定------------------------------
    public GameObject loadingPnl;
    public GameObject settingPnl;
    public Button settingBtn;

    [EnumLabel(typeof(LangType))] public List<Toggle> langTgls;

    public bool isWrongTimeDetected = false;

    private IDisposable cheatTimer = null;

    public Button timeResetBtn;
    public int timeResetCounter = 0;

    // Unityのイベント------------------------------
    private void Start()
    {
        // Stays visible until startGame runs after loading.
        loadingPnl.SetActive(true);

        // AppStart
        isLoaded.Where(x => x).First().Subscribe(x => startGame());

        // Setting用のボタンにイベント追加
        if (settingBtn != null)
        {
            settingBtn.OnClickAsObservable().Subscribe(x => showSettingPnl());
        }

        initGame();
    }


    // public Method------------------------------
    // ゲームの初期化
    private void initGame()
    {
        // Caps at 30 fps and keeps the screen from dimming.
        Application.targetFrameRate = 30;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DOTween.Init();

        // セーブデータの読み込み
        loadGameData();
    }

    // セーブデータの読み込み
    private void loadGameData()
    {
        SaveMgr.Instance.loadLatest();
    }

    // DBのデータを反映
    private void reflectDBData()
    {

    }

    // ゲーム開始
    private void startGame()
    {
        // UI更新
        ViewMgr.Instance.updateTitleUI();


        // BGM変更
        AudioMgr.Instance.playBGM(0, true);

        // Hidden only after the UI and music are set.
        loadingPnl.SetActive(false);

    }

    public void showSettingPnl()
    {
        settingPnl.SetActive(true);

        // Each opening of the panel starts the counter again from 0.
        timeResetCounter = 0;
    }

    // 言語Toggleの設定用
    private void setLangTgl(bool ja, bool en)
    {
        // Indexes by LangType.ja and LangType.en, so at least two toggles are required.
        if (langTgls.Count < 2)
        {
            return;
        }

        langTgls[(int)LangType.ja].isOn = ja;
        langTgls[(int)LangType.en].isOn = en;
    }

    public void quitApp()
    {
        Application.Quit();
    }

}
