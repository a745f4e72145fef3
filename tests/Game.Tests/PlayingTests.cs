/*
 * Drives the game through the Play helper to check the title screen, stage list, unlocking,
 * solving, hints, ads, menus, rewards, settings, saving and effects. Each test builds its own
 * Play, which makes a fresh save folder, picks English unless told not to and restarts. The test
 * then sends command lines such as tap, down, up, drag, slide, enter and wait to Game.run, and
 * looks up objects by name to read their text, sprite, CanvasGroup or screen dump. Many tests set
 * up progress directly through the DataMgr, ViewMgr, SaveMgr and AudioMgr singletons before
 * tapping. p.start() builds a new Game on the same folder to show what the save kept, and the
 * assembly turns off test parallelization.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary> Jobs 1 to 6 and 25 to 36, played from the start command's scene. </summary>
public class PlayingTests
{
    /// <summary>
    /// Suffix that follows the number in every completion-rate string, so a rate of 95 is expected
    /// as "95" + Rate.
    /// </summary>
    const string Rate = "<size=80%> %";

    [Fact]
    public void StartShowsLoadingThenTitleWithRateAndTitleBgm()
    {
        // The Play constructor has already started the game; building a Game here directly skips
        // the 0.5 s wait that start() adds, so LoadingPnl can still be seen.
        using var p = new Play();
        p.game = new Game(p.dir, true);
        p.run("show");
        Assert.True(p.shown("LoadingPnl"));
        p.wait(0.5f);
        Assert.False(p.shown("LoadingPnl"));
        // No puzzle is solved in a fresh save folder, so the title shows a rate of 0.
        Assert.Equal("0" + Rate, p.text("TitleUI/CompRate"));
        Assert.Contains("playing TitleBGM", p.screen("AudioMgr"));
    }

    [Fact]
    public void TitleTapOrLongPressOpensStageListUntilPuzzle20IsSolved()
    {
        using var p = new Play();
        // Holding StartBtn for 1.2 s before everything is solved still only opens the stage list,
        // just as a tap does.
        p.run("down StartBtn");
        p.wait(1.2f);
        p.run("up StartBtn");
        Assert.True(p.shown("StageSelPnl"));

        p.tap("StageCloseBtn");
        // With every stage solved, a plain tap still opens the list and leaves SharePnl hidden;
        // only the long press further down opens it.
        DataMgr.Instance.solveAllStage();
        p.tap("StartBtn");
        Assert.True(p.shown("StageSelPnl"));
        Assert.False(p.shown("SharePnl"));

        p.tap("StageCloseBtn");
        p.run("down StartBtn");
        p.wait(1.2f);
        Assert.True(p.shown("SharePnl"));
        Assert.Contains("100% Completed!", p.text("CongratsText"));
        // comp_game is written to the error stream, which Play captures as log.
        Assert.Contains("comp_game", p.log);
        Assert.Equal("100" + Rate, p.text("CompRate"));

        // A restart on the same folder must keep the 100 % rate and show HiddenSpr on the title.
        p.start();
        Assert.Equal("100" + Rate, p.text("CompRate"));
        Assert.True(p.shown("TitleUI/HiddenSpr"));
    }

    [Fact]
    public void CompletionRateShows95Then99Then100()
    {
        using var p = new Play();
        // Solving puzzles 0 to 19 gives 95, solving puzzle 20 as well gives 99, and only compFlg
        // raises it to 100.
        for (int i = 0; i < 20; i++) DataMgr.Instance.setPzlFlg(i, PzlFlgType.Solved);
        Assert.Equal("95" + Rate, DataMgr.Instance.getCompleteRateStr());
        DataMgr.Instance.setPzlFlg(20, PzlFlgType.Solved);
        Assert.Equal("99" + Rate, DataMgr.Instance.getCompleteRateStr());
        DataMgr.Instance.compFlg = true;
        Assert.Equal("100" + Rate, DataMgr.Instance.getCompleteRateStr());
    }

    [Fact]
    public void StageListShowsLocksStarsAndOpensAnUnlockedPuzzle()
    {
        using var p = new Play();
        p.tap("StartBtn");
        // In a fresh save only Stage00 is open, and no stars are held.
        Assert.False(p.shown("Stage00/Lock"));
        Assert.True(p.shown("Stage01/Lock"));
        Assert.Equal("<sprite=25>0", p.text("StarNum"));

        // Tapping a locked regular stage shows a message and does not open it.
        p.tap("Stage01");
        Assert.Equal("Solve the previous puzzle to unlock.", p.text("MsgPnl/msgTMP"));

        p.tap("Stage00");
        p.wait(0.4f);
        // 0.4 s after the tap the fade covers the screen, with alpha 1 to one decimal place; by
        // 1.2 s the fade, title and list are gone and puzzle 0 is showing.
        Assert.Equal(1f, p.game.find("FadeImg").GetComponent<CanvasGroup>().alpha, 1);
        p.wait(0.8f);
        Assert.False(p.shown("FadeImg"));
        Assert.False(p.shown("TitleUI"));
        Assert.False(p.shown("StageSelPnl"));
        Assert.True(p.shown("PzlUI/Pzl00"));
        Assert.Contains("playing PuzzleBGM", p.screen("AudioMgr"));
        // The log numbers stages from one, so index 0 appears as stage=1.
        Assert.Contains("puzzle_start stage=1", p.log);
    }

    /// <summary>
    /// Extra puzzles 16 to 19 need 4, 8, 12 and 16 stars; the stage name has no zero padding, which
    /// is fine because every index here has two digits.
    /// </summary>
    [Theory]
    [InlineData(16, 4)]
    [InlineData(17, 8)]
    [InlineData(18, 12)]
    [InlineData(19, 16)]
    public void ExPuzzlesUnlockWithTheirStarCount(int pzl, int stars)
    {
        using var p = new Play();
        // Solves one puzzle fewer than required: for puzzle 17 that is puzzles 0 to 6, so 7 stars
        // against the 8 needed.
        for (int i = 0; i < stars - 1; i++) DataMgr.Instance.setPzlFlg(i, PzlFlgType.Solved);
        p.tap("StartBtn", "Stage" + pzl);
        Assert.Equal("<sprite=25> x " + stars + " to unlock.", p.text("msgTMP"));
        Assert.True(p.shown("Stage" + pzl + "/Lock"));

        // Solving puzzle stars-1 brings the count to exactly stars, so the next tap unlocks the
        // stage.
        DataMgr.Instance.setPzlFlg(stars - 1, PzlFlgType.Solved);
        p.tap("Stage" + pzl);
        Assert.Equal("Unlocked!", p.text("msgTMP"));
        Assert.False(p.shown("Stage" + pzl + "/Lock"));
        p.wait(0.2f);
        // After the restart the flag read back is Unlocked, so the unlock made by the tap was
        // saved.
        p.start();
        Assert.Equal(PzlFlgType.Unlocked, DataMgr.Instance.getPzlFlg(pzl));
    }

    [Fact]
    public void FinalPuzzleNeedsTwentyStars()
    {
        using var p = new Play();
        // Puzzles 0 to 18 give 19 stars, one short of the 20 that puzzle 20 needs.
        for (int i = 0; i < 19; i++) DataMgr.Instance.setPzlFlg(i, PzlFlgType.Solved);
        p.tap("StartBtn", "Stage20");
        Assert.Equal("Solve all puzzles to unlock.", p.text("msgTMP"));
        DataMgr.Instance.setPzlFlg(19, PzlFlgType.Solved);
        p.tap("Stage20");
        Assert.Equal("Unlocked!", p.text("msgTMP"));
    }

    [Fact]
    public void RightAnswerSolvesSavesAndUnlocksTheNextPuzzle()
    {
        using var p = new Play();
        // open(0) unlocks only puzzle 0; the taps are the same solution that PuzzleTests uses for
        // puzzle 0.
        p.open(0);
        p.taps(0, "Box00 Box01*3 Box03*2");
        p.wait(0.3f);
        p.tap("CheckBtn");
        Assert.Equal("Correct!\nPuzzle 1 solved.", p.text("DialogText"));
        Assert.Contains("playing Correct", p.screen("AudioMgr"));
        Assert.Contains("puzzle_solved stage=1", p.log);
        p.tap("DialogOkBtn");
        Assert.True(p.shown("StageSelPnl"));
        // Solving puzzle 0 gives Stage00 its star, opens Stage01 and raises the star count to 1.
        Assert.True(p.shown("Stage00/Star"));
        Assert.False(p.shown("Stage01/Lock"));
        Assert.Equal("<sprite=25>1", p.text("StarNum"));
        p.wait(0.2f);
        // After the restart the star must still be there.
        p.start();
        p.tap("StartBtn");
        Assert.True(p.shown("Stage00/Star"));
    }

    [Fact]
    public void FirstClearOfAnExPuzzleShowsItsReward()
    {
        using var p = new Play();
        // Puzzles 0 to 15 are solved, which gives 16 stars, and puzzle 17 is opened; TestBtn0
        // followed by CheckBtn solves it.
        p.open(17, 16);
        p.tap("TestBtn0", "CheckBtn", "DialogOkBtn");
        Assert.True(p.shown("GetRewardPnl"));
        Assert.Equal("reward_newspaper", p.sprite("RewardImg"));
        Assert.Contains("Newspaper", p.text("GetRewardText"));
        Assert.True(p.shown("Stage17/Star"));
        // Stage16 stays locked even with 17 stars, because open only marked puzzle 17 as unlocked.
        Assert.True(p.shown("Stage16/Lock"));
    }

    [Fact]
    public void SolvingPuzzle20ShowsCongratulationsAndTheSecondHint()
    {
        using var p = new Play();
        // Puzzles 0 to 19 are solved, so puzzle 20 opens with its first hidden hint showing.
        p.open(20, 20);
        Assert.True(p.shown("Pzl20/Hidden1"));
        p.taps(20, "Box00*9 Box01*9 Box02*4 Box03");
        p.tap("CheckBtn");
        Assert.StartsWith("You have solved all puzzles!", p.text("DialogText"));
        // Solving puzzle 20 swaps Hidden1 for Hidden2.
        Assert.True(p.shown("Pzl20/Hidden2"));
        Assert.False(p.shown("Pzl20/Hidden1"));
    }

    [Fact]
    public void ResetReloadsTheCurrentPuzzleThroughTheFade()
    {
        using var p = new Play();
        p.open(10);
        // Three taps raise Box00 to 3; after the reset the fade plays and the reloaded puzzle
        // shows 0 again.
        p.taps(10, "Box00*3");
        Assert.Equal("3", p.text("Pzl10/Box00/Text"));
        p.tap("ResetBtn");
        p.wait(0.3f);
        Assert.True(p.shown("FadeImg"));
        p.wait(1f);
        Assert.Equal("0", p.text("Pzl10/Box00/Text"));
    }

    [Fact]
    public void HintsUnlockByWatchingAdsUpToTwo()
    {
        using var p = new Play();
        p.open(0);
        p.tap("HintBtn");
        Assert.Equal("Watch Ad and get a hint", p.text("AdText"));
        // Each hint still hidden is shown as "???", so two of these means neither hint is open.
        Assert.Equal(2, Count(p.text("HintText"), "???"));
        p.tap("AdBtn");
        Assert.Contains("There are ghost somewhere.", p.text("HintText"));
        Assert.Equal(1, Count(p.text("HintText"), "???"));
        Assert.Contains("get_hint stage=1 hint=1", p.log);
        p.wait(0.2f);
        p.start();
        // hintFlg is indexed by puzzle, and after the restart it still holds the one hint unlocked
        // for puzzle 0.
        Assert.Equal(1, DataMgr.Instance.hintFlg[0]);
        p.open(0);
        // Two more ad taps starting from 1 still end at 2, so hints stop at two.
        p.tap("HintBtn", "AdBtn", "AdBtn");
        Assert.Contains("Touch the block.", p.text("HintText"));
        Assert.Equal(2, DataMgr.Instance.getCrntHintFlg());
    }

    [Fact]
    public void AdsRetryAfterAFailedLoadOnceOnline()
    {
        // Starting offline makes the first ad load fail, so the ad button only shows a message.
        using var p = new Play(online: false);
        p.open(0);
        p.tap("HintBtn", "AdBtn");
        Assert.Equal("Ad is not ready.", p.text("msgTMP"));
        // Marks the network as reachable and lets 31 s pass, so the next tap plays the video.
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        p.wait(31f);
        p.tap("AdBtn");
        Assert.Contains("[ad] rewarded video watched", p.output);
        Assert.Equal(1, DataMgr.Instance.getCrntHintFlg());
    }

    [Fact]
    public void InterstitialStandsInWhenNoVideoIsLoaded()
    {
        using var p = new Play();
        p.open(0);
        p.tap("HintBtn");
        // Invokes the button's onClick directly, without going through the tap command.
        var adBtn = p.game.find("AdBtn").GetComponent<Button>();
        // The first click plays the rewarded video; the second finds no video loaded, so the
        // interstitial plays instead.
        adBtn.onClick.Invoke();
        // The player taps the interstitial and leaves the app: it still closes and rewards.
        GoogleMobileAds.Api.InterstitialAd.leaveOnShow = true;
        adBtn.onClick.Invoke();
        GoogleMobileAds.Api.InterstitialAd.leaveOnShow = false;
        Assert.Contains("[ad] rewarded video watched", p.output);
        Assert.Contains("[ad] interstitial watched", p.output);
        // Both ad kinds granted a hint, so puzzle 0 reaches 2.
        Assert.Equal(2, DataMgr.Instance.getCrntHintFlg());
    }

    /// <summary>
    /// Counts the times part appears in s by splitting on it: "??? x ???" splits into 3 pieces,
    /// giving 2; text that lacks part gives 1 piece, giving 0.
    /// </summary>
    static int Count(string s, string part) { return s.Split(part).Length - 1; }

    [Fact]
    public void MenuPanelLeadsToTitleListRewardsAndOthers()
    {
        using var p = new Play();
        p.open(0);
        p.tap("MenuBtn");
        Assert.Equal("<sprite=112>Back to title", p.text("BackToTitleBtn/Label"));
        // PuzzleListBtn shows the stage list and closes the menu's ConfigPnl; pressing MenuBtn
        // again hides the list.
        p.tap("PuzzleListBtn");
        Assert.True(p.shown("StageSelPnl"));
        Assert.False(p.shown("ConfigPnl"));
        p.tap("MenuBtn");
        Assert.False(p.shown("StageSelPnl"));
        p.tap("RewardBtn");
        Assert.True(p.shown("RewardPnl"));
        // OthersBtn opens ResetPnl while ConfigPnl stays open under it.
        p.tap("RewardCloseBtn", "MenuBtn", "OthersBtn");
        Assert.True(p.shown("ResetPnl"));
        Assert.True(p.shown("ConfigPnl"));
        p.tap("OthersCloseBtn", "BackToTitleBtn");
        // Back to title goes through the fade; after 2.2 s the title and its music are back and
        // the puzzle UI is gone.
        p.wait(2.2f);
        Assert.True(p.shown("TitleUI"));
        Assert.False(p.shown("PzlUI"));
        Assert.False(p.shown("ConfigPnl"));
        Assert.Contains("playing TitleBGM", p.screen("AudioMgr"));
    }

    [Fact]
    public void RewardPagesWrapNameSolvedItemsAndLightTheLed()
    {
        using var p = new Play();
        // Only puzzles 16 and 18 are solved, so two of the four reward pages name an item.
        DataMgr.Instance.setPzlFlg(16, PzlFlgType.Solved);
        DataMgr.Instance.setPzlFlg(18, PzlFlgType.Solved);
        ViewMgr.Instance.rewardPnl.setPnl();
        p.wait(0.1f);
        Assert.Equal("Paint palette\n1/4", p.text("RewardText"));
        p.tap("PrevBtn");
        // Prev from page 1 wraps round to page 4, whose puzzle is unsolved, so it shows "???" and
        // the Unknown image.
        Assert.Equal("???\n4/4", p.text("RewardText"));
        Assert.True(p.shown("RewardPnl/Unknown"));
        // Three Next taps from page 4 wrap through pages 1 and 2 and land on page 3.
        p.tap("NextBtn", "NextBtn", "NextBtn");
        Assert.Equal("LED\n3/4", p.text("RewardText"));
        Assert.Equal("led_off", p.sprite("LED"));
        // Dragging the scroll view 40 to the right turns the LED on, and dragging it back turns it
        // off.
        p.run("drag RewardScroll 40 0");
        Assert.Equal("led_on", p.sprite("LED"));
        p.run("drag RewardScroll -40 0");
        Assert.Equal("led_off", p.sprite("LED"));
    }

    [Fact]
    public void OthersPanelSavesVolumesAndResetsData()
    {
        using var p = new Play();
        // Opens the others panel directly instead of through the menu.
        ViewMgr.Instance.resetPnl.setPnl();
        p.wait(0.1f);
        p.tap("VolumeBtn");
        p.run("slide BgmSlider 0.7");
        p.run("slide SfxSlider 0.1");
        Assert.Equal(0.7f, AudioMgr.Instance.bgmVol, 3);
        Assert.Contains("vol=0.7", p.screen("BgmSource"));
        p.tap("OtherAppsBtn");
        Assert.Contains("[open url] https://play.google.com/store/apps/developer?id=TorveRia", p.output);
        // The slider values read after the restart show that both volumes were saved.
        p.start();
        ViewMgr.Instance.resetPnl.setPnl();
        p.wait(0.1f);
        p.tap("VolumeBtn");
        Assert.Equal(0.7f, p.game.find("BgmSlider").GetComponent<Slider>().value, 3);
        Assert.Equal(0.1f, p.game.find("SfxSlider").GetComponent<Slider>().value, 3);

        // Cancel only closes the confirmation; OK deletes the data, and the dialog's OK ends the
        // game.
        p.tap("ResetDataBtn", "ResetCancelBtn");
        Assert.False(p.shown("ResetConfirmPnl"));
        p.tap("ResetDataBtn", "ResetOkBtn");
        Assert.Equal("Game data deleted.\nPlease restart the app.", p.text("DialogText"));
        p.tap("DialogOkBtn");
        Assert.True(p.game.ended);
        // After deletion a new start falls back to Japanese and a BGM volume of 0.2.
        p.start();
        Assert.Equal(LangType.ja, SaveMgr.Instance.crntLang);
        Assert.Equal(0.2f, AudioMgr.Instance.bgmVol, 3);
    }

    [Fact]
    public void LanguageIsSavedAndEveryTextFollowsAfterRestart()
    {
        // Without english the Play constructor keeps the default language, which is Japanese.
        using var p = new Play(english: false);
        Assert.Equal("広告を見るとヒントをもらえます", UtilityMgr.Instance.getLang("UI_ViewAdForHint"));
        // Choosing a language shows a restart notice and closes the settings panel; the new texts
        // appear only after start().
        p.tap("SettingBtn", "LangKo");
        Assert.Equal("언어 설정을 변경했습니다\n응용 프로그램을 다시 시작하십시오", p.text("DialogText"));
        Assert.False(p.shown("SettingsPnl"));
        p.start();
        p.open(0);
        p.tap("HintBtn");
        Assert.Equal("광고를보고 힌트를달라고", p.text("AdText"));
        // The language can also be changed from the puzzle screen, and Chinese likewise takes
        // effect after the restart.
        p.tap("HintCloseBtn", "LangBtn", "LangZh");
        p.start();
        p.tap("StartBtn", "Stage05");
        Assert.Equal("讓我們解決了以前拼圖", p.text("msgTMP"));
    }

    [Fact]
    public void CompletionPanelOpensReviewAndTweet()
    {
        using var p = new Play();
        // Opens the completion panel directly; each button's link is written to the console
        // output.
        ViewMgr.Instance.sharePnl.setPnl();
        p.wait(0.1f);
        p.tap("ReviewBtn", "TweetBtn");
        Assert.Contains("[open url] https://play.google.com/store/apps/details?id=jp.blogspot.torveria.obakepuzzle", p.output);
        Assert.Contains("[open url] http://twitter.com/intent/tweet?text=All+puzzles+solved!+%23ObakePuzzle", p.output);
    }

    [Fact]
    public void SaveSlotsRotateAndTheNewestLoads()
    {
        using var p = new Play();
        p.open(0);
        p.tap("TestBtn0", "CheckBtn", "DialogOkBtn");
        p.wait(0.2f);
        // Real time passes between the two saves, so the two save slots differ in age.
        Thread.Sleep(1100);
        p.tap("Stage01");
        p.wait(1.2f);
        p.tap("TestBtn0", "CheckBtn", "DialogOkBtn");
        p.wait(0.2f);
        p.start();
        Assert.Equal(PzlFlgType.Solved, DataMgr.Instance.getPzlFlg(1));
        // Deleting slot 2 removes the newer save, so the next start loads the older one, in which
        // puzzle 1 is only unlocked.
        SaveMgr.Instance.deleteSaveData(2);
        p.start();
        Assert.Equal(PzlFlgType.Solved, DataMgr.Instance.getPzlFlg(0));
        Assert.Equal(PzlFlgType.Unlocked, DataMgr.Instance.getPzlFlg(1));
    }

    [Fact]
    public void MenuTabsOpenOneAndASecondPressCloses()
    {
        using var p = new Play();
        p.open(0);
        p.tap("MenuTab0");
        Assert.True(p.shown("MenuPnl0") && p.shown("MenuTab0/On"));
        // Opening a second tab closes the first, and pressing the open tab again closes it.
        p.tap("MenuTab1");
        Assert.True(p.shown("MenuPnl1") && p.shown("MenuTab1/On"));
        Assert.False(p.shown("MenuPnl0") || p.shown("MenuTab0/On"));
        p.tap("MenuTab1");
        Assert.False(p.shown("MenuPnl1") || p.shown("MenuTab1/On"));
    }

    [Fact]
    public void MessageHidesAfterTwoSecondsOrOnATap()
    {
        using var p = new Play();
        // Stage03 is locked, so the message still shows after 1.5 s and is gone by 2.7 s; a tap on
        // MsgPnl hides it at once.
        p.tap("StartBtn", "Stage03");
        p.wait(1.5f);
        Assert.True(p.shown("MsgPnl"));
        p.wait(1.2f);
        Assert.False(p.shown("MsgPnl"));
        p.tap("Stage03");
        p.tap("MsgPnl");
        Assert.False(p.shown("MsgPnl"));
    }

    [Fact]
    public void ClicksPlayOnceOnAFreeSource()
    {
        using var p = new Play();
        // Two taps are made, yet only one source reports BtnClick playing.
        p.tap("StartBtn", "Stage00");
        string sources = p.screen("AudioMgr");
        Assert.Equal(1, Count(sources, "playing BtnClick"));
        p.wait(1.5f);
        Assert.Contains("playing PuzzleBGM", p.screen("AudioMgr"));
    }

    [Fact]
    public void DebugPanelSolvesOpensHintsAndTogglesTheBanner()
    {
        using var p = new Play();
        // open(16) unlocks puzzle 16 directly, with no stars; being an extra puzzle, its first
        // clear also shows the reward panel, which GetRewardOkBtn dismisses.
        p.open(16);
        p.tap("TestBtn0", "CheckBtn");
        Assert.Equal("Correct!\nPuzzle 17 solved.", p.text("DialogText"));
        p.tap("DialogOkBtn", "GetRewardOkBtn");
        // The stage list is already showing here, so open taps Stage13 without tapping a start
        // button first.
        p.open(13);
        p.tap("TestBtn0", "CheckBtn");
        Assert.Equal("Correct!\nPuzzle 14 solved.", p.text("DialogText"));
        // TestBtn1 opens the hint panel and grants the first hint.
        p.tap("DialogOkBtn", "TestBtn1");
        Assert.True(p.shown("HintPnl"));
        Assert.Equal(1, DataMgr.Instance.getCrntHintFlg());
        // switchBtn hides the test buttons and relabels itself, and each press of DebugBtn0
        // switches the banner.
        p.tap("switchBtn");
        Assert.Equal("Debug", p.game.find("switchBtn/Label").GetComponent<Text>().text);
        Assert.False(p.shown("TestBtns"));
        p.tap("DebugBtn0");
        Assert.Contains("[ad] banner hidden", p.output);
        p.tap("DebugBtn0");
        Assert.Contains("[ad] banner shown", p.output);
    }

    [Fact]
    public void BrokenBrickEffectDestroysItselfAndPressAnimationScales()
    {
        using var p = new Play();
        p.open(0);
        // Three entries draw the crack; the fourth removes the brick and spawns fx0, which removes
        // itself within 1.1 s.
        for (int i = 0; i < 3; i++) p.run("enter Brick2");
        Assert.Equal("<sprite=18>", p.text("Brick2/Crack"));
        p.run("enter Brick2");
        Assert.False(p.shown("Brick2"));
        Assert.True(p.shown("Fx/fx0"));
        p.wait(1.1f);
        Assert.False(p.shown("Fx/fx0"));

        p.tap("StageBtn");
        // Pressing a stage button scales it to 1.1, and releasing it clears the scale from the
        // dump.
        p.run("down Stage00");
        Assert.Contains("scale=(1.1, 1.1, 1.1)", p.screen("Stage00"));
        p.run("up Stage00");
        Assert.DoesNotContain("scale", p.screen("Stage00"));
    }
}
