using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using UniRx;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class DebugMgr : SingletonMonoBehaviour<DebugMgr>
{
    [Header("Set DebugUI and do resetInspector")]
    public Transform DebugUI;

    [Header("No need to set")]
    public GameObject DebugBtnParent;
    public GameObject TestBtnParent;
    public DebugBtnCtrl switchBtn;

    public TMP_InputField debugInput;

    public List<DebugBtnCtrl> debugBtns = new List<DebugBtnCtrl>();
    public List<DebugBtnCtrl> testBtns = new List<DebugBtnCtrl>();

    private List<UnityEngine.Events.UnityAction> testActions = new List<UnityEngine.Events.UnityAction>();
    private List<UnityEngine.Events.UnityAction> debugActions = new List<UnityEngine.Events.UnityAction>();



    bool debugIsOn = false;

    bool isFast = false;

    bool bannerIsOn = true;

    private void Start()
    {
        setBtns();

        switchBtn.setBtn("Test");
        switchBtn.OnClick.Subscribe(x =>
        {
            debugIsOn = !debugIsOn;

            TestBtnParent.SetActive(!debugIsOn);
            DebugBtnParent.SetActive(debugIsOn);
            switchBtn.setBtn(debugIsOn ? "Debug" : "Test");
        });

        // listに登録されてるやつだけアクション指定
        for (int i = 0; i < debugBtns.Count; i++)
        {
            int index = i;
            if (index < debugActions.Count)
            {
                debugBtns[index].setBtn(debugActions[index].Method.Name);  // メソッド名をボタン名にする
                debugBtns[index].OnClick.Subscribe(x => debugActions[index]());
            }
            else
            {
                debugBtns[index].setBtn(string.Empty);
            }
        }

        for (int i = 0; i < testBtns.Count; i++)
        {
            int index = i;
            if (index < testActions.Count)
            {
                testBtns[index].setBtn(testActions[index].Method.Name);  // メソッド名をボタン名にする
                testBtns[index].OnClick.Subscribe(x => testActions[index]());
            }
            else
            {
                testBtns[index].setBtn(string.Empty);
            }
        }
    }

    public void setBtns()
    {
        testActions.Add(solvePzl);
        testActions.Add(openHint);
        debugActions.Add(showBanner);
    }

    #region debug用メソッド

    public void speedUp()
    {
        isFast = !isFast;
        if (isFast)
        {
            Time.timeScale = 2f;
        }
        else
        {
            Time.timeScale = 1f;
        }
    }

    public void fxTest()
    {
        EntityMgr.Instance.createFx(FxType.ICE_CRASH, Vector3.zero);
    }

    public void msgTest()
    {
        ViewMgr.Instance.showMsg("test" + UnityEngine.Random.Range(0, 1000).ToString("000"));
    }

    public void solvePzl()
    {
        ViewMgr.Instance.pzlPnls[DataMgr.Instance.crntPzlID].solveForDebug();
    }

    public void openHint()
    {
        SingletonMonoBehaviour<DataMgr>.Instance.openHint();
    }

    public void showBanner()
    {
        bannerIsOn = !bannerIsOn;
        SingletonMonoBehaviour<AdMgr>.Instance.showAdmobBanner(bannerIsOn);
    }


    public void deleteData()
    {
        SaveMgr.Instance.deleteAllSaveData();
        GameMgr.Instance.quitApp();
    }


    #endregion

    #region エディタ操作支援用メソッド


    [ContextMenu("ResetInspector")]
    public void resetInspector()
    {

        switchBtn = DebugUI.Find("switchBtn").GetComponent<DebugBtnCtrl>();

        DebugBtnParent = DebugUI.Find("DebugBtns").gameObject;
        TestBtnParent = DebugUI.Find("TestBtns").gameObject;

        // パネル下のボタンを順にリストに登録
        List<Transform> tests = new List<Transform>();
        tests.Add(DebugUI.Find("TestBtns/topBtns"));
        tests.Add(DebugUI.Find("TestBtns/btmBtns"));
        UtilityMgr.SetAllChildToList(tests, testBtns);

        List<Transform> debugs = new List<Transform>();
        debugs.Add(DebugUI.Find("DebugBtns/topBtns"));
        debugs.Add(DebugUI.Find("DebugBtns/btmBtns"));
        UtilityMgr.SetAllChildToList(debugs, debugBtns);

    }

    #endregion
}
