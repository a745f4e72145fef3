using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary> A player at the start command: the same scene as example/, a save folder of its own. </summary>
public sealed class Play : IDisposable
{
    public readonly string dir = Path.Combine(Path.GetTempPath(), "puzzle-test-" + Guid.NewGuid().ToString("N"));
    public Game game;
    readonly StringWriter outText = new StringWriter(), logText = new StringWriter();

    public Play(bool english = true, bool online = true)
    {
        Console.SetOut(outText);
        Console.SetError(logText);
        start(online);
        if (english)
        {
            tap("SettingBtn", "LangEn", "DialogOkBtn");
            start(online);
        }
    }

    /// <summary> Quits and starts the program again with the same save folder. </summary>
    public void start(bool online = true)
    {
        game = new Game(dir, online);
        wait(0.5f);
    }

    public void tap(params string[] names)
    {
        foreach (var n in names) run("tap " + n);
    }

    /// <summary> Taps each "Box03*2"-style word that many times in puzzle pzl. </summary>
    public void taps(int pzl, string words)
    {
        foreach (var w in words.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            var p = w.Split('*');
            for (int i = 0; i < (p.Length > 1 ? int.Parse(p[1]) : 1); i++) tap("Pzl" + pzl.ToString("00") + "/" + p[0]);
        }
    }

    public void run(string line)
    {
        string said = game.run(line);
        Assert.False(said.StartsWith("no active object"), said);
    }

    public void wait(float seconds) { game.run("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
    public bool shown(string name) { return game.find(name) != null; }
    public string text(string name) { return game.find(name).GetComponent<TextMeshProUGUI>().text; }
    public string sprite(string name) { return game.find(name).GetComponent<Image>().sprite.name; }
    public string screen(string name = "Canvas") { return Host.screen(game.find(name)); }
    public string output { get { return outText.ToString(); } }
    public string log { get { return logText.ToString(); } }

    /// <summary> Unlocks puzzles 0..last as solving them would, then opens pzl from the stage list. </summary>
    public void open(int pzl, int solvedBefore = 0)
    {
        for (int i = 0; i < solvedBefore; i++) DataMgr.Instance.setPzlFlg(i, PzlFlgType.Solved);
        DataMgr.Instance.setPzlFlg(pzl, PzlFlgType.Unlocked);
        if (!shown("StageSelPnl")) tap(shown("StartBtn") ? "StartBtn" : "StageBtn");
        tap("Stage" + pzl.ToString("00"));
        wait(1.2f);
    }

    public void Dispose()
    {
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }
}
