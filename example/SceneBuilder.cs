// The host's part: builds the game's scene out of its real classes and wires their inspector
// fields the way the scene file would. Art and sounds are blank placeholders with names.
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every helper here creates a new GameObject with the given name under a given parent and returns
/// it or a component on it, so names and nesting set the paths that lookups by name and path use;
/// build is the only public entry and it returns before anything is loaded.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// Parents before setting the active flag; SetParent with false keeps the new object's local
    /// position, rotation and scale. A null parent leaves the object at the root, as with Managers,
    /// Canvas, Prefabs and MainCamera.
    /// </summary>
    static GameObject obj(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The component always sits on a fresh object of its own, so a component never shares an
    /// object with its parent's components.
    /// </summary>
    static T add<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        return obj(name, parent, active).AddComponent<T>();
    }

    static TextMeshProUGUI text(GameObject parent, string name, string value = "")
    {
        var t = add<TextMeshProUGUI>(parent, name);
        t.text = value;
        return t;
    }

    /// <summary>
    /// The Sprite is only built from the given string, so "box" and "ghost" are labels that tell
    /// the images apart, not loaded art.
    /// </summary>
    static Image image(GameObject parent, string name, string sprite, bool active = true)
    {
        var i = add<Image>(parent, name, active);
        i.sprite = new Sprite(sprite);
        return i;
    }

    static Button button(GameObject parent, string name) { return add<Button>(parent, name); }

    /// <summary>
    /// The label becomes a child named "Label" of the new button; the button comes back through out
    /// and the text is returned, so one call fills both fields of a panel.
    /// </summary>
    static TextMeshProUGUI labelled(GameObject parent, string name, out Button btn)
    {
        btn = button(parent, name);
        return text(btn.gameObject, "Label");
    }

    // Private [SerializeField] fields, set as the inspector would.
    static void set(object target, string field, object value)
    {
        // Instance fields of both visibilities on the runtime type are searched; a private field
        // declared on a base class is not found this way, and a name that matches no field makes
        // GetField return null, so SetValue throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    static ScrollRect scroll(GameObject parent, string name)
    {
        var sr = add<ScrollRect>(parent, name);
        // The scroll view's content is a child object named "Content", and the pages, plates or
        // lens images built later are placed under it.
        sr.content = obj("Content", sr.gameObject).transform as RectTransform;
        return sr;
    }

    static BoxBtnCtrl box(GameObject parent, string name)
    {
        // Each box gets three children, Frame, Content and Text, wired straight into its public
        // fields.
        var b = add<BoxBtnCtrl>(parent, name);
        b.boxImg = image(b.gameObject, "Frame", "box");
        b.contentImg = image(b.gameObject, "Content", "ghost");
        b.boxTMP = text(b.gameObject, "Text");
        return b;
    }

    static T puzzle<T>(GameObject pzlUI, int id, int boxes) where T : PzlBase
    {
        // The id is formatted with two digits, so id 3 gives "Pzl03" and box 7 gives "Box07";
        // every puzzle starts inactive.
        var p = add<T>(pzlUI, "Pzl" + id.ToString("00"), false);
        var boxParent = obj("BoxBtns", obj("Canvas", p.gameObject));
        for (int i = 0; i < boxes; i++) box(boxParent, "Box" + i.ToString("00"));
        // resetInspector runs only after Canvas/BoxBtns and all the boxes exist; fields set on a
        // puzzle after this returns are set after that call.
        p.resetInspector();
        return p;
    }

    /// <summary>
    /// Transform.Find with a bare name looks only at direct children, and each object built by
    /// puzzle has exactly one child named Canvas.
    /// </summary>
    static GameObject canvasOf(PzlBase p) { return p.transform.Find("Canvas").gameObject; }

    /// <summary> Builds the whole scene, not yet loaded. </summary>
    public static void build()
    {
        var managers = obj("Managers", null);
        var canvasObj = obj("Canvas", null);
        // Prefabs is created inactive, so the templates placed under it stay hidden.
        var prefabs = obj("Prefabs", null, false);

        // Title
        var titleUI = obj("TitleUI", canvasObj);
        var startBtn = add<LongPressBtnCtrl>(titleUI, "StartBtn");
        var compRate = text(titleUI, "CompRate");
        var hiddenSpr = image(titleUI, "HiddenSpr", "hidden_ghost", false).gameObject;
        var settingBtn = button(titleUI, "SettingBtn");

        // Puzzles and their common UI
        var pzlUI = obj("PzlUI", canvasObj);
        buildPuzzles(pzlUI);
        var checkBtn = button(pzlUI, "CheckBtn");
        var resetBtn = button(pzlUI, "ResetBtn");
        var hintBtn = button(pzlUI, "HintBtn");
        var menuBtn = button(pzlUI, "MenuBtn");
        var stageBtn = button(pzlUI, "StageBtn");
        var langBtn = button(pzlUI, "LangBtn");
        var menuBtns = new List<MenuBtnCtrl>();
        var menuPnls = new List<PnlBase>();
        // Two tabs and two panels are made in step, so menuBtns[i] and menuPnls[i] belong
        // together; each tab's "On" image starts hidden.
        for (int i = 0; i < 2; i++)
        {
            var tab = add<MenuBtnCtrl>(pzlUI, "MenuTab" + i);
            tab.onImg = image(tab.gameObject, "On", "tab_on", false).gameObject;
            menuBtns.Add(tab);
            menuPnls.Add(add<MenuPnlCtrl>(pzlUI, "MenuPnl" + i, false));
        }

        // Stage list
        var stageSel = add<StageSelPnlCtrl>(canvasObj, "StageSelPnl", false);
        var groups = new[] { obj("StageBtns", stageSel.gameObject), obj("ExStageBtns", stageSel.gameObject), obj("FinalStage", stageSel.gameObject) };
        for (int i = 0; i < DataMgr.maxPzlNum; i++)
        {
            // The index picks the group: 0 to 15 go to StageBtns, 16 to 19 to ExStageBtns and 20
            // or more to FinalStage, so i = 17 lands in ExStageBtns with the label "18", since the
            // label is one more than the index.
            var b = add<StageSelBtnCtrl>(groups[i < 16 ? 0 : i < 20 ? 1 : 2], "Stage" + i.ToString("00"));
            b.gameObject.AddComponent<BtnAnim>();
            b.stageSelTMP = text(b.gameObject, "Label", (i + 1).ToString());
            b.starImg = image(b.gameObject, "Star", "star", false).gameObject;
            b.lockImg = image(b.gameObject, "Lock", "lock").gameObject;
        }
        // resetInspector runs after all stage buttons exist; StarNum and the close button are
        // added after that call.
        stageSel.resetInspector();
        stageSel.starNumTMP = text(stageSel.gameObject, "StarNum");
        stageSel.closeBtn = button(stageSel.gameObject, "StageCloseBtn");

        // Message panel
        var msgPnl = add<MsgPnlCtrl>(canvasObj, "MsgPnl", false);
        // The panel's CanvasGroup starts at alpha 0, so the panel is transparent until something
        // changes it.
        msgPnl.gameObject.AddComponent<CanvasGroup>().alpha = 0;
        // msgTMP is nested inside bgImg, and resetInspector runs only after both exist.
        text(image(msgPnl.gameObject, "bgImg", "message_bg").gameObject, "msgTMP");
        msgPnl.resetInspector();

        // Menu panel
        var config = add<ConfigPnlCtrl>(canvasObj, "ConfigPnl", false);
        config.closeBtn = button(config.gameObject, "ConfigCloseBtn");
        // An out argument can be a field, so each labelled call fills both the button field and
        // the text field of the panel.
        config.backToTitleTMP = labelled(config.gameObject, "BackToTitleBtn", out config.backToTitleBtn);
        config.stageSelTMP = labelled(config.gameObject, "PuzzleListBtn", out config.stageSelBtn);
        config.rewardTMP = labelled(config.gameObject, "RewardBtn", out config.rewardBtn);
        config.otherTMP = labelled(config.gameObject, "OthersBtn", out config.otherBtn);

        // Language panel
        var settings = add<SettingsPnlCtrl>(canvasObj, "SettingsPnl", false);
        // The buttons are added in the order ja, en, zh, ko, the same order as LangType, so
        // langBtns[i] matches the LangType value i.
        foreach (var lang in new[] { "LangJa", "LangEn", "LangZh", "LangKo" }) settings.langBtns.Add(button(settings.gameObject, lang));
        settings.closeBtn = button(settings.gameObject, "LangCloseBtn");

        // Others panel
        var others = add<ResetPnlCtrl>(canvasObj, "ResetPnl", false);
        var op = others.gameObject;
        others.othersLabelTMP = text(op, "OthersLabel");
        others.closeBtn = button(op, "OthersCloseBtn");
        others.volumeTMP = labelled(op, "VolumeBtn", out others.volumeBtn);
        others.resetTMP = labelled(op, "ResetDataBtn", out others.resetBtn);
        others.otherAppsTMP = labelled(op, "OtherAppsBtn", out others.otherAppsBtn);
        // The volume and reset-confirm subpanels start inactive, and the two sliders and the
        // confirm buttons live inside them.
        others.volumePnl = obj("VolumePnl", op, false);
        var bgmSlider = add<Slider>(others.volumePnl, "BgmSlider");
        var sfxSlider = add<Slider>(others.volumePnl, "SfxSlider");
        others.volumeCloseBtn = button(others.volumePnl, "VolumeCloseBtn");
        others.resetConfirmPnl = obj("ResetConfirmPnl", op, false);
        others.confirmTMP = text(others.resetConfirmPnl, "ConfirmText");
        others.resetOKBtn = button(others.resetConfirmPnl, "ResetOkBtn");
        others.resetNGBtn = button(others.resetConfirmPnl, "ResetCancelBtn");
        others.confirmCloseBtn = button(others.resetConfirmPnl, "ConfirmCloseBtn");

        // Reward panel: four pages in a scroll view; on the LED page the plug is inside the content
        // and the outlet outside it, 40 to the right.
        var reward = add<RewardPnlCtrl>(canvasObj, "RewardPnl", false);
        reward.closeBtn = button(reward.gameObject, "RewardCloseBtn");
        reward.LBtn = button(reward.gameObject, "PrevBtn");
        reward.RBtn = button(reward.gameObject, "NextBtn");
        reward.rewardTMP = text(reward.gameObject, "RewardText");
        reward.unknownObj = image(reward.gameObject, "Unknown", "unknown").gameObject;
        reward.scrollRect = scroll(reward.gameObject, "RewardScroll");
        reward.srPointerUp = reward.scrollRect.gameObject.AddComponent<ScrollRectPointerUp>();
        var pages = new[] { "palette", "newspaper", "led", "loupe" };
        // Pages are created inactive under the scroll content in the order of the pages array, so
        // rewardObj[2] is the "led" page used next; reordering the array changes which page gets
        // the plug and light.
        for (int i = 0; i < pages.Length; i++) reward.rewardObj.Add(image(reward.scrollRect.content.gameObject, "Reward" + i, pages[i], false).gameObject);
        var ledPage = reward.rewardObj[2];
        reward.LEDPlug = add<Collider2D>(ledPage, "Plug");
        reward.LEDPlug.size = new Vector2(10, 10);
        reward.lightPnl = obj("LightPnl", ledPage);
        // Only the two LED sprites are stored; the LED image starts with a separate "led_off"
        // sprite of its own.
        reward.offLEDSpr = new Sprite("led_off");
        reward.onLEDSpr = new Sprite("led_on");
        reward.LEDImg = image(reward.lightPnl, "LED", "led_off");
        reward.outlet = add<Collider2D>(reward.gameObject, "Outlet");
        reward.outlet.size = new Vector2(10, 10);
        reward.outlet.transform.localPosition = new Vector3(40, 0);

        // Completion, reward dialog, OK dialog and hint panels
        var share = add<SharePnlCtrl>(canvasObj, "SharePnl", false);
        share.congratsTMP = text(share.gameObject, "CongratsText");
        share.closeBtn = button(share.gameObject, "ShareCloseBtn");
        share.reviewBtn = button(share.gameObject, "ReviewBtn");
        share.tweetBtn = button(share.gameObject, "TweetBtn");
        var getReward = add<GetRewardPnlCtrl>(canvasObj, "GetRewardPnl", false);
        getReward.rewardImg = image(getReward.gameObject, "RewardImg", "empty");
        getReward.rewardTMP = text(getReward.gameObject, "GetRewardText");
        getReward.okBtn = button(getReward.gameObject, "GetRewardOkBtn");
        var okDialog = add<OkDialogPnlCtrl>(canvasObj, "OkDialogPnl", false);
        okDialog.dialogTMP = text(okDialog.gameObject, "DialogText");
        okDialog.okBtn = button(okDialog.gameObject, "DialogOkBtn");
        var hint = add<HintPnlCtrl>(canvasObj, "HintPnl", false);
        hint.hintTMP = text(hint.gameObject, "HintText");
        hint.ViewAdForHintTMP = text(hint.gameObject, "AdText");
        hint.adBtn = button(hint.gameObject, "AdBtn");
        hint.closeBtn = button(hint.gameObject, "HintCloseBtn");

        // Popups and Fx are empty containers handed to EntityMgr below; they are children of
        // Canvas.
        var popups = obj("Popups", canvasObj);
        var fx = obj("Fx", canvasObj);
        var loading = obj("LoadingPnl", canvasObj);
        text(loading, "LoadingText", "Loading...");
        // FadeImg starts inactive and fully transparent, with a black image on it.
        var fade = add<CanvasGroup>(canvasObj, "FadeImg", false);
        fade.alpha = 0;
        fade.gameObject.AddComponent<Image>().sprite = new Sprite("black");

        // Debug UI
        var debugUI = obj("DebugUI", canvasObj);
        // Two test buttons are visible; the DebugBtns group starts inactive, and its btmBtns holds
        // no button.
        debugBtn(debugUI, "switchBtn");
        var testBtns = obj("TestBtns", debugUI);
        debugBtn(obj("topBtns", testBtns), "TestBtn0");
        debugBtn(obj("btmBtns", testBtns), "TestBtn1");
        var debugBtns = obj("DebugBtns", debugUI, false);
        debugBtn(obj("topBtns", debugBtns), "DebugBtn0");
        obj("btmBtns", debugBtns);

        // Prefabs
        var fxPrefab = obj("IceCrash", prefabs);
        fxPrefab.AddComponent<FxObjCtrl>();
        fxPrefab.AddComponent<Image>().sprite = new Sprite("ice_crash");
        var popupPrefab = add<PopupTMPCtrl>(prefabs, "Popup");
        popupPrefab.thisTMP = text(popupPrefab.gameObject, "PopupText");

        // Managers
        var game = add<GameMgr>(managers, "GameMgr");
        game.loadingPnl = loading;
        game.settingPnl = settings.gameObject;
        game.settingBtn = settingBtn;
        // GameMgr gets an empty toggle list, because no language toggles are built.
        game.langTgls = new List<Toggle>();
        add<SaveMgr>(managers, "SaveMgr");
        add<DataMgr>(managers, "DataMgr");

        var view = add<ViewMgr>(managers, "ViewMgr");
        view.resetBtn = resetBtn; view.checkBtn = checkBtn; view.menuBtn = menuBtn;
        view.stageBtn = stageBtn; view.hintBtn = hintBtn; view.langBtn = langBtn;
        view.menuBtns = menuBtns; view.menuPnls = menuPnls;
        view.stageSelPnl = stageSel; view.msgPnl = msgPnl; view.configPnl = config; view.settingsPnl = settings;
        view.resetPnl = others; view.rewardPnl = reward; view.sharePnl = share; view.getRewardPnl = getReward;
        view.okDialogPnl = okDialog; view.hintPnl = hint; view.compRateTMP = compRate;
        view.TitleUI = titleUI; view.PzlUI = pzlUI; view.startBtn = startBtn; view.hiddenSpr = hiddenSpr; view.fadeImg = fade;
        // resetInspector runs only after every field of ViewMgr above has been assigned.
        view.resetInspector();

        var audio = add<AudioMgr>(managers, "AudioMgr");
        set(audio, "bgms", new[] { new AudioClip("TitleBGM", 120), new AudioClip("PuzzleBGM", 120) });
        set(audio, "sounds", new[] { new AudioClip("BtnClick", 0.2f), new AudioClip("Correct", 1.5f) });
        var bgmSource = add<AudioSource>(audio.gameObject, "BgmSource");
        // The BGM source loops; the three SFX sources below are plain and are all children of
        // AudioMgr.
        bgmSource.loop = true;
        set(audio, "bgmAS", bgmSource);
        var sources = new List<AudioSource>();
        for (int i = 0; i < 3; i++) sources.Add(add<AudioSource>(audio.gameObject, "SfxSource" + i));
        set(audio, "soundASs", sources);
        audio.bgmSlider = bgmSlider;
        audio.sfxSlider = sfxSlider;

        add<AdMgr>(managers, "AdMgr");
        add<UtilityMgr>(managers, "UtilityMgr");

        var entity = add<EntityMgr>(managers, "EntityMgr");
        entity.canvas = canvasObj.transform as RectTransform;
        entity.Popups = popups.transform;
        entity.Fx = fx.transform;
        entity.fxPrefabs = new List<GameObject> { fxPrefab };
        entity.popupTMPPrefab = popupPrefab.gameObject;
        // MainCamera has no parent, so it is a fourth root object next to Managers, Canvas and
        // Prefabs.
        entity.mainCam = add<Camera>(null, "MainCamera");

        var spr = add<SprMgr>(managers, "SprMgr");
        // The reward sprites are listed palette, newspaper, led, loupe, the same order as the
        // reward pages; the three other sprite fields share one empty array.
        spr.rewardSpr = new[] { new Sprite("reward_palette"), new Sprite("reward_newspaper"), new Sprite("reward_led"), new Sprite("reward_loupe") };
        spr.emptySpr = new Sprite("empty");
        spr.assetSpr = spr.itemSpr = spr.enemySpr = new Sprite[0];

        var debug = add<DebugMgr>(managers, "DebugMgr");
        debug.DebugUI = debugUI.transform;
        // resetInspector runs after DebugUI is set.
        debug.resetInspector();

        // ES2Init is the last component added.
        add<ES2Init>(managers, "ES2Init");
    }

    static void debugBtn(GameObject parent, string name)
    {
        var b = add<DebugBtnCtrl>(parent, name);
        // Debug buttons use the legacy UI Text for their label, not TextMeshPro.
        b.btnText = add<Text>(b.gameObject, "Label");
    }

    static void buildPuzzles(GameObject pzlUI)
    {
        // Pzl00 has four boxes plus eight bricks under BrickBtns; resetBrick runs only after all
        // the bricks exist.
        var breakBrick = puzzle<BreakBrickCtrl>(pzlUI, 0, 4);
        var bricks = obj("BrickBtns", canvasOf(breakBrick));
        for (int i = 0; i < 8; i++)
        {
            var brick = add<BrickBtnCtrl>(bricks, "Brick" + i);
            brick.brickImg = image(brick.gameObject, "BrickImg", "brick").transform;
            brick.crackTMP = text(brick.gameObject, "Crack");
        }
        breakBrick.resetBrick();

        puzzle<TangledGhostCtrl>(pzlUI, 1, 16);

        var lackNum = puzzle<LackNumCtrl>(pzlUI, 2, 4);
        var tapes = obj("TapeBtns", canvasOf(lackNum));
        // Each tape's image is a child of the tape's object; resetTapeBtn runs after all three
        // tapes exist.
        for (int i = 0; i < 3; i++) image(add<TapeBtnCtrl>(tapes, "Tape" + i).gameObject, "TapeImg", "tape");
        lackNum.resetTapeBtn();
        lackNum.yellowSR = scroll(canvasOf(lackNum), "YellowScroll");
        lackNum.greenSR = scroll(canvasOf(lackNum), "GreenScroll");
        // The plates go under the content of each scroll view, and yellowRect and greenRect point
        // to that content.
        lackNum.yellowRect = lackNum.yellowSR.content;
        lackNum.greenRect = lackNum.greenSR.content;
        image(lackNum.yellowRect.gameObject, "YellowPlate", "yellow_plate");
        image(lackNum.greenRect.gameObject, "GreenPlate", "green_plate");

        puzzle<PicrossCtrl>(pzlUI, 3, 16);

        var fireOrder = puzzle<FireOrderCtrl>(pzlUI, 4, 5);
        var fires = obj("Fires", canvasOf(fireOrder));
        foreach (var colour in new[] { "red", "magenta", "yellow", "cyan", "grey" })
        {
            var fire = add<FireCtrl>(fires, "Fire_" + colour);
            image(fire.gameObject, "Flame", "flame_" + colour);
            // fires is filled in the order red, magenta, yellow, cyan, grey, the order the objects
            // are created.
            fireOrder.fires.Add(fire.transform);
        }

        var screwLens = puzzle<ScrewLensCtrl>(pzlUI, 5, 25);
        var screws = obj("Screw", canvasOf(screwLens));
        for (int i = 0; i < 4; i++)
        {
            var screw = add<ScrewBtnCtrl>(screws, "Screw" + i);
            screw.screwImg = image(screw.gameObject, "ScrewImg", "screw");
        }
        // resetScrew runs after the four screws exist; the lens scroll is built after that call.
        screwLens.resetScrew();
        screwLens.scrollRect = scroll(canvasOf(screwLens), "LensScroll");
        image(screwLens.scrollRect.content.gameObject, "Lens", "lens");

        puzzle<AllOnCtrl>(pzlUI, 6, 9);

        var lightBulb = puzzle<LightBulbCtrl>(pzlUI, 7, 4);
        lightBulb.switchBtn = add<SwitchBtnCtrl>(canvasOf(lightBulb), "Switch");
        lightBulb.switchBtn.switchImg = image(lightBulb.switchBtn.gameObject, "SwitchImg", "switch").transform;
        lightBulb.glowObjs = add<CanvasGroup>(canvasOf(lightBulb), "Glow");
        lightBulb.glowObjs.alpha = 0;
        image(lightBulb.glowObjs.gameObject, "GlowImg", "glow_numbers");
        lightBulb.lightBgImg = image(canvasOf(lightBulb), "LightBg", "light_bg").gameObject;

        var arrowOrder = puzzle<ArrowOrderCtrl>(pzlUI, 8, 16);
        // The 4 by 4 size is set after puzzle has already run resetInspector on the sixteen boxes.
        arrowOrder.clm = arrowOrder.row = 4;
        puzzle<HiddenKeyCtrl>(pzlUI, 9, 4);
        puzzle<GhostWeightCtrl>(pzlUI, 10, 4);
        puzzle<FireCalcCtrl>(pzlUI, 11, 4);

        var picross2 = puzzle<PicrossCtrl>(pzlUI, 12, 16);
        // Sixteen flags are written four per line, one for each of Pzl12's sixteen boxes.
        picross2.answer = new[] {
            false, true , true , false,
            true , true , true , true,
            true , true , true , true,
            false, true , true , false, };

        var allOn4 = puzzle<AllOnCtrl>(pzlUI, 13, 16);
        // As with Pzl08, the 4 by 4 size is set after resetInspector has run.
        allOn4.clm = allOn4.row = 4;

        // CodeBreakCtrl has no boxes; codeBreak builds its keypad instead. Pzl14 and Pzl18 share
        // the class and differ only in answer and hardMode.
        codeBreak(puzzle<CodeBreakCtrl>(pzlUI, 14, 0), new[] { 3, 8, 1, 6 }, false);
        puzzle<ColorCalcCtrl>(pzlUI, 15, 4);

        var p02 = puzzle<P02Ctrl>(pzlUI, 16, 9);
        // The colour buttons are added in the order None, Red, Green, Blue, directly on the
        // puzzle's Canvas.
        foreach (var colour in new[] { "ColorNone", "ColorRed", "ColorGreen", "ColorBlue" }) p02.colorBtns.Add(button(canvasOf(p02), colour));

        puzzle<ShapeCodeCtrl>(pzlUI, 17, 5);
        codeBreak(puzzle<CodeBreakCtrl>(pzlUI, 18, 0), new[] { 5, 2, 9, 0 }, true);
        puzzle<RuleIQCtrl>(pzlUI, 19, 8);

        // With id 20 this is the index the stage list puts in FinalStage.
        var lastQuiz = puzzle<LastQuizCtrl>(pzlUI, 20, 4);
        lastQuiz.hintTMP = text(canvasOf(lastQuiz), "QuizHint");
        lastQuiz.hidden1 = image(canvasOf(lastQuiz), "Hidden1", "hidden_picture_1").gameObject;
        lastQuiz.hidden2 = image(canvasOf(lastQuiz), "Hidden2", "hidden_picture_2").gameObject;
    }

    static void codeBreak(CodeBreakCtrl p, int[] answer, bool hardMode)
    {
        // The ten digit buttons Num0 to Num9 go directly on the puzzle's Canvas, so numBtns[i] is
        // the button for digit i.
        for (int i = 0; i < 10; i++) p.numBtns.Add(button(canvasOf(p), "Num" + i));
        p.clearBtn = button(canvasOf(p), "ClearBtn");
        p.oxTMP = text(canvasOf(p), "Marks");
        p.dispTMP = text(canvasOf(p), "Display");
        p.answer = answer;
        p.hardMode = hardMode;
    }
}
