/*
 * Checks every puzzle and each puzzle kind's own mechanic. Each test opens one puzzle with only
 * that puzzle unlocked, taps tiles through Play.taps and reads the result from names, texts,
 * colours and screen dumps. The theory checks that an untouched puzzle is judged wrong and that
 * the listed taps make CheckBtn accept it and store the Solved flag. Each fact then traces one
 * mechanic from its first tap to its visible result.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary> Jobs 7 to 24: each puzzle kind, played and judged by its own rules. </summary>
public class PuzzleTests
{
    /// <summary>
    /// Each solution word is a tile name with an optional tap count, so for puzzle 10 "Box00*7
    /// Box01*2" means seven taps on Pzl10/Box00 and two on Pzl10/Box01; rows 8, 14 and 18 depend on
    /// order.
    /// </summary>
    [Theory]
    [InlineData(0, "Box00 Box01*3 Box03*2")]
    [InlineData(1, "Box01*3 Box02*2 Box03 Box04 Box05*2 Box07*3 Box08*2 Box09 Box10*3 Box12*3 Box14 Box15*2")]
    [InlineData(2, "Box00*2 Box01*6 Box02 Box03*8")]
    [InlineData(3, "Box00 Box01 Box02 Box03 Box04 Box06 Box08 Box09 Box10 Box11 Box12 Box14")]
    [InlineData(4, "Box00 Box01*4 Box03*3 Box04*2")]
    [InlineData(5, "Box00 Box07 Box13 Box19 Box21")]
    [InlineData(6, "Box00 Box02 Box04 Box06 Box08")]
    [InlineData(7, "Box00 Box02*3 Box03*2")]
    [InlineData(8, "Box03 Box15 Box12 Box04 Box06 Box02 Box01 Box09 Box10 Box14 Box13 Box05 Box07 Box11 Box08 Box00")]
    [InlineData(9, "Box00*18 Box01*5 Box02*7 Box03*10")]
    [InlineData(10, "Box00*7 Box01*2")]
    [InlineData(11, "Box00*7 Box02*5 Box03")]
    [InlineData(12, "Box01 Box02 Box04 Box05 Box06 Box07 Box08 Box09 Box10 Box11 Box13 Box14")]
    [InlineData(13, "Box01 Box07 Box08 Box14")]
    [InlineData(14, "Num3 Num8 Num1 Num6")]
    [InlineData(15, "Box00*3 Box01*4 Box03*2")]
    [InlineData(16, "ColorBlue Box00 Box01 Box02 Box03 Box04 Box05 Box06 Box07 Box08")]
    [InlineData(17, "Box00*22 Box01*7 Box02*8 Box03*19 Box04*4")]
    [InlineData(18, "Num5 Num2 Num9 Num0")]
    [InlineData(19, "Box00 Box04*2 Box06")]
    [InlineData(20, "Box00*9 Box01*9 Box02*4 Box03")]
    public void EachPuzzleIsWrongUntilSolvedByItsRules(int pzl, string solution)
    {
        using var p = new Play();
        p.open(pzl);
        // Checking before any tap must fail, so no puzzle starts out solved.
        p.tap("CheckBtn");
        Assert.Equal("Wrong answer.", p.text("msgTMP"));
        p.taps(pzl, solution);
        p.tap("CheckBtn");
        // After the solution taps, the OK dialog appearing together with the Solved flag shows the
        // check passed.
        Assert.True(p.shown("OkDialogPnl"));
        Assert.Equal(PzlFlgType.Solved, DataMgr.Instance.getPzlFlg(pzl));
    }

    [Fact]
    public void TangledGhostTilesTurnAQuarterATap()
    {
        using var p = new Play();
        p.open(1);
        // Box01 starts turned to 90 and one tap turns it to 180, a quarter turn per tap.
        Assert.Contains("rot=90", p.screen("Pzl01/Box01/Content"));
        p.taps(1, "Box01");
        Assert.Contains("rot=180", p.screen("Pzl01/Box01/Content"));
    }

    [Fact]
    public void LackNumScrollUnlocksOnceEveryTapeIsOff()
    {
        using var p = new Play();
        p.open(2);
        // With Tape0 and Tape1 off the scroll stays locked; turning Tape2 off as well unlocks it
        // and spawns fx0.
        p.taps(2, "Tape0 Tape1");
        Assert.Contains("locked", p.screen("GreenScroll"));
        p.taps(2, "Tape2");
        Assert.Contains("scrollable", p.screen("GreenScroll"));
        Assert.True(p.shown("Fx/fx0"));
        // Dragging 30 down moves the scroll to (0.5, 0.38).
        p.run("drag GreenScroll 0 -30");
        Assert.Contains("scroll=(0.5, 0.38)", p.screen("GreenScroll"));
    }

    [Fact]
    public void FireOrderFlamesDriftInsideTheirBox()
    {
        using var p = new Play();
        p.open(4);
        var fire = p.game.find("Fire_red").transform;
        var before = fire.localPosition;
        // After 1 s the flame has moved, and 10 s later it is still within ±1.6 on both axes.
        p.wait(1f);
        Assert.NotEqual(before, fire.localPosition);
        p.wait(10f);
        Assert.InRange(fire.localPosition.x, -1.6f, 1.6f);
        Assert.InRange(fire.localPosition.y, -1.6f, 1.6f);
    }

    [Fact]
    public void ScrewLensScrollUnlocksOnceEveryScrewIsOut()
    {
        using var p = new Play();
        p.open(5);
        // Three taps scale the screw to 1.6, and the fourth removes it.
        p.taps(5, "Screw0*3");
        Assert.Contains("scale=(1.6, 1.6, 1.6)", p.screen("Screw0/ScrewImg"));
        p.taps(5, "Screw0 Screw1*4 Screw2*4");
        Assert.False(p.shown("Screw0"));
        // With Screw1 and Screw2 also out, the lens stays locked until Screw3 goes too.
        Assert.Contains("locked", p.screen("LensScroll"));
        p.taps(5, "Screw3*4");
        Assert.Contains("scrollable", p.screen("LensScroll"));
    }

    [Fact]
    public void AllOnTapTogglesTheTileAndItsNeighbours()
    {
        using var p = new Play();
        p.open(6);
        // Tapping the centre of the 3 by 3 grid turns on itself and tiles 1, 3, 5 and 7 beside it,
        // while the corners 0, 2, 6 and 8 stay off.
        p.taps(6, "Box04");
        foreach (var i in new[] { 1, 3, 4, 5, 7 }) Assert.True(p.shown("Pzl06/Box0" + i + "/Content"));
        foreach (var i in new[] { 0, 2, 6, 8 }) Assert.False(p.shown("Pzl06/Box0" + i + "/Content"));
    }

    [Fact]
    public void LightSwitchOffMakesTheNumbersGlowThenFade()
    {
        using var p = new Play();
        p.open(7);
        // The first tap shows LightBg and mirrors the switch; the second hides it, leaves Glow
        // between 0.05 and 0.1, and the glow reaches 0 by 2.1 s.
        p.taps(7, "Switch");
        Assert.True(p.shown("Pzl07/LightBg"));
        Assert.Contains("scale=(-1, 1, 1)", p.screen("Switch/SwitchImg"));
        p.taps(7, "Switch");
        Assert.False(p.shown("Pzl07/LightBg"));
        Assert.InRange(p.game.find("Glow").GetComponent<CanvasGroup>().alpha, 0.05f, 0.1f);
        p.wait(2.1f);
        Assert.Equal(0f, p.game.find("Glow").GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void ArrowChainIgnoresOtherTilesAndRestartsWhenItClosesEarly()
    {
        using var p = new Play();
        p.open(8);
        // Box05 is ignored because it is not next in the chain, while Box01 is taken.
        p.taps(8, "Box00 Box05 Box01");
        Assert.False(p.shown("Pzl08/Box05/Content"));
        Assert.True(p.shown("Pzl08/Box01/Content"));
        // The chain comes back to Box00 before every tile is used, so all tiles are cleared.
        p.taps(8, "Box09 Box10 Box14 Box13 Box05 Box07 Box11 Box08 Box00");
        for (int i = 0; i < 16; i++) Assert.False(p.shown("Pzl08/Box" + i.ToString("00") + "/Content"));
    }

    [Fact]
    public void CodeBreakMarksEachDigitAndRejectsRepeats()
    {
        using var p = new Play();
        p.open(14);
        // A repeated digit is refused with a message.
        p.taps(14, "Num3 Num3");
        Assert.Equal("Cannot use same number.", p.text("msgTMP"));
        p.taps(14, "Num1 Num8 Num0 Num7");
        // The three new digits complete the guess 3180, and the fifth digit tapped leaves the
        // display unchanged.
        Assert.Equal("3180", p.text("Pzl14/Display"));
        // Against the code 3816: 3 is in place (blue), 1 and 8 are misplaced (orange), and 0 is
        // absent (grey).
        Assert.Equal("<#08f><sprite=5 tint></color><#f80><sprite=6 tint></color><#f80><sprite=6 tint></color><#888><sprite=7 tint></color>", p.text("Pzl14/Marks"));
        p.taps(14, "ClearBtn");
        Assert.Equal("", p.text("Pzl14/Marks"));
    }

    [Fact]
    public void HardCodeBreakShowsOnlyTheTotals()
    {
        using var p = new Play();
        p.open(18);
        p.taps(18, "Num5 Num0 Num9 Num1");
        // Against 5290 the guess 5091 has 5 and 9 in place, 0 misplaced and 1 absent, shown as the
        // totals 2, 1 and 1.
        Assert.Equal("<#08f><sprite=5 tint></color>2<#f80><sprite=6 tint></color>1<#888><sprite=7 tint></color>1", p.text("Pzl18/Marks"));
    }

    [Fact]
    public void ColourButtonsPaintTheBoxesTapped()
    {
        using var p = new Play();
        p.open(16);
        // The colour chosen last is painted on each box tapped after it: red on Box00, while
        // ColorNone leaves Box01 blank.
        p.taps(16, "ColorRed Box00 ColorNone Box01");
        Assert.Equal(Color.red, p.game.find("Pzl16/Box00/Content").GetComponent<Image>().color);
        Assert.False(p.shown("Pzl16/Box01/Content"));
    }
}
