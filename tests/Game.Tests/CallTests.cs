/*
 * Checks game calls that only code reaches (helpers, the state machine, the stats bar, inventory
 * pages, database rows, sprites, popups, debug and save calls) by calling them directly and
 * asserting on their results, the objects they show, the log and the game clock. Each test except
 * the state-machine and database ones opens a Play session with using, so the session is disposed
 * at the end of that test. Timed effects are checked after p.wait, and saved state is checked
 * after p.start.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary> Jobs 37 to 44: the public calls that only code calls. </summary>
public class CallTests
{
    /// <summary>
    /// Used only by the state-machine test.
    /// </summary>
    enum Phase { Idle, Run }

    [Fact]
    public void UtilityHelpers()
    {
        using var p = new Play(english: false);
        // An attack of 50 against 20 is expected to land between 80 and 100, and a tiny attack
        // against a large defence is expected to give 1, not zero or less.
        Assert.InRange(UtilityMgr.CalcDmg(50, 20), 80, 100);
        Assert.Equal(1, UtilityMgr.CalcDmg(1, 100));
        Assert.InRange(UtilityMgr.RollDice(6), 1, 6);
        // The sums are expected to stop at the type's bounds instead of wrapping round.
        Assert.Equal(int.MaxValue, UtilityMgr.SumInt(int.MaxValue, 1));
        Assert.Equal(int.MinValue, UtilityMgr.SumInt(int.MinValue, -1));
        Assert.Equal(long.MinValue, UtilityMgr.SumLong(long.MinValue, -5));
        // 36 is the length of a hyphenated GUID string: 32 hex digits plus 4 hyphens.
        Assert.Equal(36, UtilityMgr.CreateGUID().Length);
        // Index 0 has weight 0, so index 1 is the only possible pick.
        Assert.Equal(1, UtilityMgr.GetWeightedIndex(new List<float> { 0, 1 }));
        Assert.Equal(LangType.ko, UtilityMgr.StrToEnum<LangType>("ko"));
        // An unknown name is expected to fall back to LangType.ja rather than throw.
        Assert.Equal(LangType.ja, UtilityMgr.StrToEnum<LangType>("xx"));
        Assert.Equal(LangType.zh, UtilityMgr.IntToEnum<LangType>(2));
        Assert.InRange((int)UtilityMgr.GetRandomEnum<LangType>(), 0, 3);
        // 3725 s = 3600 + 120 + 5, so 1 hour, 2 minutes and 5 seconds, with minutes and seconds
        // padded to two digits.
        Assert.Equal("1h 02m 05s", UtilityMgr.GetTimeStr(3725, true));
        // Direction 3 from tile 3 is expected to leave the board (-1), while direction 1 is
        // expected to give tile 5.
        Assert.Equal(-1, UtilityMgr.GetNeighborTile(3, 4, 4, 3));
        Assert.Equal(5, UtilityMgr.GetNeighborTile(3, 4, 4, 1));
        var list = new List<BoxBtnCtrl>();
        UtilityMgr.SetAllChildToList(ViewMgr.Instance.pzlPnls[3].transform.Find("Canvas/BoxBtns"), list);
        UtilityMgr.AddAllChildToList(ViewMgr.Instance.pzlPnls[0].transform.Find("Canvas/BoxBtns"), list);
        // The children of two panels' BoxBtns containers go into one list, and the test expects 20
        // in all.
        Assert.Equal(20, list.Count);
        Assert.Equal("Box02", UtilityMgr.FindDeep(ViewMgr.Instance.PzlUI, "Box02").name);
        Assert.True(UtilityMgr.CheckInternet());
        // The non-English session is expected to speak Japanese, and an unknown ID comes back
        // unchanged.
        Assert.Equal("はい", UtilityMgr.Instance.getLang("UI_Yes"));
        Assert.Equal("NO_SUCH_ID", UtilityMgr.Instance.getLang("NO_SUCH_ID"));
    }

    [Fact]
    public void StateMachineRunsCompleteThenStartAndUpdatesTheCurrentState()
    {
        var calls = new List<string>();
        var fsm = new StateMachine<Phase>();
        fsm.Add(Phase.Idle, () => calls.Add("idle start"), () => calls.Add("idle update"), () => calls.Add("idle complete"));
        fsm.Add(Phase.Run, () => calls.Add("run start"));
        fsm.SetState(Phase.Idle);
        fsm.Update();
        fsm.SetState(Phase.Idle);
        fsm.SetState(Phase.Run);
        Assert.Equal(new[] { "idle start", "idle update", "idle complete", "run start" }, calls);
        fsm.Clear();
        fsm.Add(Phase.Run, () => calls.Add("run again"));
        fsm.SetState(Phase.Run);
        Assert.Equal("run again", calls[calls.Count - 1]);
        Assert.Equal(Phase.Run, fsm.GetState());
    }

    [Fact]
    public void StatsBarEasesGainAndLossInTheirColours()
    {
        using var p = new Play(english: false);
        var bar = new GameObject("Bar").AddComponent<StatsBarCtrl>();
        bar.frontBar = new GameObject("fBar").AddComponent<Slider>();
        bar.rearBar = new GameObject("rBar").AddComponent<Slider>();
        bar.rearFill = new GameObject("Fill").AddComponent<Image>();
        bar.infoTMP = new GameObject("infoTMP").AddComponent<TextMeshProUGUI>();
        bar.setMaxVal(100);
        bar.setVal(150, 200);
        // setVal(150, 200) sets both bars at once, with no easing.
        Assert.Equal(150, bar.frontBar.value);
        // On a gain the rear bar jumps to 180 in incCol while the front bar stays at 150 and then
        // eases up to it within 0.5 s (checked to 3 decimals).
        bar.setCrntVal(180, true);
        Assert.Equal(bar.incCol, bar.rearFill.color);
        Assert.Equal(180, bar.rearBar.value);
        Assert.Equal(150, bar.frontBar.value);
        p.wait(0.5f);
        Assert.Equal(180, bar.frontBar.value, 3);
        // On a loss the roles swap: the front bar drops to 100 at once, and the rear bar eases
        // down in decCol.
        bar.setCrntVal(100, true);
        Assert.Equal(bar.decCol, bar.rearFill.color);
        Assert.Equal(100, bar.frontBar.value);
        p.wait(0.5f);
        Assert.Equal(100, bar.rearBar.value, 3);
        bar.setInfo("HP");
        Assert.Equal("HP", bar.infoTMP.text);
    }

    [Fact]
    public void InventoryPagesWrapAndShowTheirLabel()
    {
        using var p = new Play(english: false);
        var inv = new GameObject("Inventory").AddComponent<InventoryImpl>();
        inv.pageTMP = new GameObject("Page").AddComponent<TextMeshProUGUI>();
        inv.LBtn = new GameObject("LBtn").AddComponent<Button>();
        inv.RBtn = new GameObject("RBtn").AddComponent<Button>();
        for (int i = 0; i < 4; i++) inv.testBtns.Add(new GameObject("Item" + i).AddComponent<TestBtn>());
        for (int i = 0; i < 10; i++) inv.strList.Add("item" + i);
        // Ten items at four per page with zero-based pages: page 2 holds indexes 8 to 11, so only
        // item8 and item9, and page 3 is empty.
        Assert.Equal(new[] { "item8", "item9" }, inv.referAttrList(2, 4));
        Assert.Empty(inv.referAttrList(3, 4));
        inv.updateMaxPage();
        inv.updateTestBtns();
        p.run("show");
        // The label is one-based, so three pages read "1 / 3".
        Assert.Equal("1 / 3", inv.pageTMP.text);
        p.tap("RBtn");
        Assert.Equal("2 / 3", inv.pageTMP.text);
        Assert.True(inv.testBtns[3].gameObject.activeSelf);
        // From page 2, two left taps go to page 1 and then wrap to page 3, which has only two
        // items, so buttons 2 and 3 are hidden.
        p.tap("LBtn", "LBtn");
        Assert.Equal("3 / 3", inv.pageTMP.text);
        Assert.False(inv.testBtns[2].gameObject.activeSelf);
    }

    [Fact]
    public void DatabaseRowsGiveTheirListColumnsAsTheSheetHoldsThem()
    {
        var pzl = Google2u.PzlDB.Instance.GetRow(Google2u.PzlDB.rowIds.pzl11);
        // Each cell keeps its four language texts joined by '|', as the sheet stores them. Column
        // index 3 is secondHint, as the ToString check shows.
        Assert.Equal("足してかける|Add and multiply.|加法，乘法|덧셈, 곱셈", pzl.GetStringData("firstHint"));
        Assert.Equal("(1 + 9) x 7|(1 + 9) x 7|(1 + 9) x 7|(1 + 9) x 7", pzl[3]);
        Assert.Contains("{secondHint : (1 + 9) x 7|", pzl.ToString());
        var item = Google2u.itemDB.Instance.GetRow(Google2u.itemDB.rowIds.item2);
        Assert.Equal("LED|LED|LED|LED", item.GetStringData("name"));
        Assert.StartsWith("電源が入っていないようだ|It seems there is no power|", item[3]);
    }

    [Fact]
    public void SpritesByIndexOrTheEmptySprite()
    {
        using var p = new Play(english: false);
        Assert.Equal("reward_led", SprMgr.Instance.getRewardSpr(2).name);
        // Index 4 and index -1 are both expected to give the sprite named "empty" rather than
        // throw.
        Assert.Equal("empty", SprMgr.Instance.getRewardSpr(4).name);
        Assert.Equal("empty", SprMgr.Instance.getItemSpr(-1).name);
    }

    [Fact]
    public void PopupsRiseFadeAndDestroyThemselves()
    {
        using var p = new Play(english: false);
        // One popup goes to the world and one to the canvas. The one found at Popups/popup rises
        // past 30 local units by 0.9 s and is gone by 1.2 s.
        EntityMgr.Instance.createPopupTMPtoWorld("+10", new Vector3(5, 5));
        EntityMgr.Instance.createPopupTMPtoCanvas("+20", new Vector3(3, 0));
        p.run("show");
        Assert.Equal("+10", p.text("Popups/popup/PopupText"));
        p.wait(0.9f);
        Assert.True(p.game.find("Popups/popup").transform.localPosition.y > 30);
        p.wait(0.3f);
        Assert.False(p.shown("Popups/popup"));
    }

    [Fact]
    public void DebugCallsSpeedUpShowEffectsMessagesAndDeleteData()
    {
        using var p = new Play();
        DebugMgr.Instance.speedUp();
        Assert.Equal(2f, Time.timeScale);
        // A second speedUp switches the time scale back from 2 to 1.
        DebugMgr.Instance.speedUp();
        Assert.Equal(1f, Time.timeScale);
        DebugMgr.Instance.fxTest();
        DebugMgr.Instance.msgTest();
        p.run("show");
        Assert.True(p.shown("Fx/fx0"));
        Assert.StartsWith("test", p.text("msgTMP"));
        // Deleting the data ends the game, and the restart is expected to come back in Japanese.
        DebugMgr.Instance.deleteData();
        p.run("show");
        Assert.True(p.game.ended);
        p.start();
        Assert.Equal(LangType.ja, SaveMgr.Instance.crntLang);
    }

    [Fact]
    public void SaveCallsKeepReviewIdleTimeAndAutoSave()
    {
        using var p = new Play(english: false);
        Assert.False(SaveMgr.Instance.getReviewFlag());
        SaveMgr.Instance.saveReviewFlag();
        SaveMgr.Instance.debugIdleStartTime(3600);
        // The idle start is stored 3600 s before now. The lower bound allows 2 s for the clock to
        // move between the save and this check.
        Assert.InRange(ES2.Load<long>("save04?tag=idleTime"), SaveMgr.Instance.tGetCrntTime() - 3602, SaveMgr.Instance.tGetCrntTime() - 3600);
        SaveMgr.Instance.deleteSaveData(5);
        Assert.Contains("wrong slot:5", p.log);
        DataMgr.Instance.setPzlFlg(3, PzlFlgType.Solved);
        SaveMgr.Instance.startAutoSave();
        // The 10.5 s wait is long enough for the started auto-save to write the solved flag to a
        // slot.
        p.wait(10.5f);
        SaveMgr.Instance.referRxSaveData<PzlFlgType[]>("pzlFlg");
        // The "\r" characters are dropped so that the log compares the same under either newline
        // style.
        Assert.Contains("slot0 : not exist.\nslot1 : PzlFlgType[]", p.log.Replace("\r", ""));
        // The review flag and the solved puzzle must both survive a restart.
        p.start();
        Assert.True(SaveMgr.Instance.getReviewFlag());
        Assert.Equal(PzlFlgType.Solved, DataMgr.Instance.getPzlFlg(3));
    }
}
