// Play, after a clear, hints, the in-game menu and sound, and the rules they rest on.
using System;
using System.Linq;
using fill;
using Xunit;

/// <summary>
/// Play tests chain commands in one session and split the output on "&gt; screen". So screens[n] is
/// the nth screen plus whatever the commands after it printed.
/// </summary>
public class PlayJobTests
{
    // A fresh prefs file with hint items and a review count prepared by the game's own classes.
    static string Prefs(int hints = 0, int review = 0)
    {
        string prefs = Host.NewPrefs();
        // Hint items are stored encrypted under the key the game reads. A review count of 19 makes
        // the next clear the one that asks for a review.
        InProcess.Run(prefs, () =>
        {
            var items = new ItemInfoObject();
            items.AddHintItem(hints);
            PlayerPrefsSerializer.SetEncryptData("ItemInfoObject.Singleton", items);
            PreferenceManager.ReviewControlCount = review;
        });
        return prefs;
    }

    static int ReviewCount(string prefs)
    {
        int count = 0;
        // The count is read in this process after the child has exited, so it shows what the
        // session saved.
        InProcess.Run(prefs, () => count = PreferenceManager.ReviewControlCount);
        return count;
    }

    // The board a Beginner stage shows, each panel drawn by its place in the solution (0: the start).
    static string Board(int level, int stage, Func<int, char> cell)
    {
        var solution = Host.Solution("Beginner", level, stage);
        string[] line = Host.StageLine("Beginner", level, stage);
        // Field 0 of the stage line is the column count and field 1 the row count. Every row
        // starts as spaces and trailing spaces are trimmed, so panels off the path stay blank.
        var rows = Enumerable.Range(0, int.Parse(line[1])).Select(_ => new string(' ', int.Parse(line[0])).ToCharArray()).ToArray();
        for (int i = 0; i < solution.Count; i++)
        {
            string[] xy = solution[i].Split(',');
            // World points store minus the row, so the y is negated back to a row index.
            rows[-int.Parse(xy[1])][int.Parse(xy[0])] = cell(i);
        }
        return "[board]\n" + string.Join("\n", rows.Select(r => new string(r).TrimEnd())) + "\n";
    }

    /// <summary>
    /// Picks solution cells by their place in order. For example, Drag(1, 1, 0, 1) drags from the
    /// start to the next cell of stage 1-1.
    /// </summary>
    static string Drag(int level, int stage, params int[] orders) =>
        "drag " + string.Join(" ", orders.Select(i => Host.Solution("Beginner", level, stage)[i]));

    /// <summary>
    /// Hints a stage allows: the solution's cell count divided by five, rounded up. For example, 12
    /// cells give (12 + 4) / 5 = 3. Each hint shows five more cells after the start, as the boards
    /// with i &lt;= 5 and i &lt;= 10 show.
    /// </summary>
    static int Hints(int level, int stage) => (Host.Solution("Beginner", level, stage).Count + 4) / 5;

    [Fact]
    public void PlayStageFillsPanelsFromDataAndSavesClear()
    {
        string prefs = Host.NewPrefs();
        // The first screen comes before the drag. The clearing drag fills every panel except the
        // start, with one se_color_fill per panel.
        string output = Host.Run(prefs, "swipe 1;click Level 2;click 1;screen;" + Host.Clear("Beginner", 2, 1) + ";screen");
        string[] screens = output.Split("> screen");
        Assert.Contains("Level 2 - 1", screens[1]);
        // Only the start is filled when the stage opens.
        Assert.Contains(Board(2, 1, i => i == 0 ? '#' : '.'), screens[1]);
        Assert.Equal(Host.Solution("Beginner", 2, 1).Count - 1, Host.Count(screens[1], "[sound] se_color_fill"));
        Assert.Contains("[sound] se_clear", screens[1]);
        Assert.Contains("Complete!\n[button] Next (pressable)", screens[2]);
        Assert.Contains(Board(2, 1, i => '#'), screens[2]);

        // A second session shows the saved clear in the mode sum, in the level count and in the
        // stage cell. The clear of stage 1 leaves stages 2 to 4 open and stage 5 locked.
        string after = Host.Run(prefs, "swipe 1;screen;click Level 2;screen");
        Assert.Contains("Beginner\n1 / 500", after);
        Assert.Contains("[button] Level 2 · 1 / 100 (pressable)", after);
        string select = Host.LastScreen(after);
        Assert.Contains("Level 2 {#", select);
        Assert.Contains("\n1 / 100\n", select);
        Assert.Contains("[button] 1 {#43A25A} (pressable) clear", select);
        Assert.Contains("[button] 4 (pressable) open", select);
        Assert.Contains("[button] 5 {#999999} (pressable) locked", select);
    }

    [Fact]
    public void AfterClearNextReviewHintStageAndInterstitial()
    {
        // The first clear asks for a review, and its dialog keeps Next locked until Later is
        // clicked.
        string prefs = Prefs(review: 19);
        string output = Host.Run(prefs, "swipe 1;click Level 1;click 1;" + Host.Clear("Beginner", 1, 1) + ";screen;click Later;screen;click Next;screen;"
            + Host.Clear("Beginner", 1, 2) + ";click Next;" + Host.Clear("Beginner", 1, 3) + ";wait 1;screen;click OK;click Next;"
            + Host.Clear("Beginner", 1, 4) + ";wait 120;click Next;" + Host.Clear("Beginner", 1, 5) + ";screen");
        string[] screens = output.Split("> screen");
        Assert.Contains("Enjoying the game? Please leave a review.", screens[1]);
        Assert.Contains("[button] Next (locked)", screens[1]);
        Assert.Contains("[button] Later (pressable)", screens[1]);
        // After Later, the dialog is gone and Next works.
        Assert.DoesNotContain("Later", screens[2]);
        Assert.Contains("[button] Next (pressable)", screens[2]);
        Assert.Contains("[scene] Game\nBeginner\nLevel 1 - 2", screens[3]);
        Assert.Contains(Board(1, 2, i => i == 0 ? '#' : '.'), screens[3]);
        // Clearing stage 1-3 gives one hint item, shown after wait 1 as Hint get! and Hint · 1.
        Assert.Contains("Hint get!", screens[4]);
        Assert.Contains("Hint · 1", screens[4]);
        Assert.Equal(1, Host.Count(output, "Enjoying the game?"));
        // From the third clear on, an interstitial after a clear, at most one in 120 s.
        string[] clears = output.Split("> drag");
        // Each part after a drag holds that clear's output. The third clear shows an interstitial;
        // the fourth follows too soon and shows none. After wait 120, the fifth clear shows one
        // again.
        Assert.Equal(new[] { false, false, true, false, true },
            clears.Skip(1).Select(c => c.Contains("[ad] interstitial NextGame shown")).ToArray());
        // Later restarts the count: 20 clears on it asks again.
        Assert.Equal(4, ReviewCount(prefs));

        // Later had reset the count to 0, and the clears of stages 2 to 5 raised it to 4. Set back
        // to 19, the clear of stage 6 asks again; Never stores -1 and leaves Next pressable.
        InProcess.Run(prefs, () => PreferenceManager.ReviewControlCount = 19);
        output = Host.Run(prefs, "swipe 1;click Level 1;click 6;" + Host.Clear("Beginner", 1, 6) + ";click Never;screen");
        Assert.Contains("[button] Next (pressable)", Host.LastScreen(output));
        Assert.Equal(-1, ReviewCount(prefs));
    }

    [Fact]
    public void HintsUseItemThenShopThenVideo()
    {
        // With one hint item, the first Hint uses it and the button turns to +. The second Hint
        // opens the shop; once Cancel closes it, the drag fills as usual.
        string output = Host.Run(Prefs(hints: 1), "swipe 1;click Level 1;click 1;click Hint;screen;click Hint;screen;click Cancel;"
            + Drag(1, 1, 0, 1) + ";click Free Hint;screen;click OK;screen;click Hint");
        string[] screens = output.Split("> screen");
        Assert.Contains("[button] Hint · + (pressable)", screens[1]);
        Assert.Contains(Board(1, 1, i => i == 0 ? '#' : i <= 5 ? 'h' : '.'), screens[1]);
        Assert.Contains("Watch a video: 1 hint", screens[2]);
        Assert.Contains(Drag(1, 1, 0, 1) + "\n[sound] se_color_fill", screens[2]);
        // Free Hint asks first. OK plays the video and grants the stage's second and last hint,
        // which shows every panel of the path.
        Assert.Contains("Watch a video to get a hint?", screens[3]);
        Assert.Contains("[ad] video Reward shown", screens[3]);
        Assert.Contains(Board(1, 1, i => i == 0 ? '#' : 'h'), screens[4]);
        Assert.Equal(2, Hints(1, 1));
        // Both hints of stage 1-1 are used, so Hint only plays the no-hint sound.
        Assert.Contains("> click Hint\n[sound] se_button_no_hint", screens[4]);
    }

    [Fact]
    public void MenuPausesPlayAndLeavesToMain()
    {
        // Commands given while the menu is open have no effect, so the clearing drag leaves the
        // board at its start. After Resume, one drag step fills a panel.
        string output = Host.Run(Host.NewPrefs(), "swipe 1;click Level 1;click 1;click Menu;" + Host.Clear("Beginner", 1, 1)
            + ";screen;click Resume;" + Drag(1, 1, 0, 1) + ";screen;click Menu;click Stage Select;screen;click Level 1;click 1;click Menu;click Top;screen");
        string[] screens = output.Split("> screen");
        Assert.Contains("[button] Resume (pressable)", screens[1]);
        Assert.Contains(Board(1, 1, i => i == 0 ? '#' : '.'), screens[1]);
        Assert.Contains(Board(1, 1, i => i <= 1 ? '#' : '.'), screens[2]);
        Assert.DoesNotContain("Resume", screens[2]);
        // Stage Select in the menu lands on Main at the Beginner page, from which Level 1 opens
        // again. Top lands on page 1.
        Assert.Contains("[scene] Main, page 2 / 5\nBeginner", screens[3]);
        Assert.Contains("[scene] Main, page 1 / 5", screens[4]);
    }

    [Fact]
    public void SoundRandomStageTuneAndActionSounds()
    {
        string output = Host.Run(Host.NewPrefs(), "swipe 1;click Level 1;click 1;" + Host.Clear("Beginner", 1, 1) + ";click Next;"
            + Host.Clear("Beginner", 1, 2) + ";click Next;" + Host.Clear("Beginner", 1, 3) + ";click OK;click Next");
        // There is one game tune per stage entered: four stages give four [bgm] lines, and they
        // are not all the same.
        var tunes = output.Split('\n').Where(l => l.StartsWith("[bgm]")).ToList();
        Assert.Equal(4, tunes.Count);
        Assert.All(tunes, t => Assert.StartsWith("[bgm] bgm_game_", t));
        Assert.True(tunes.Distinct().Count() > 1);
        Assert.Contains("> swipe 1\n[sound] se_slide", output);
        Assert.Contains("> click Level 1\n[sound] se_select", output);
        Assert.Equal(3, Host.Count(output, "[sound] se_clear"));
        // Each of the three Next clicks plays se_select, and the clear of stage 1-3 plays
        // se_get_hint.
        Assert.Equal(3, Host.Count(output, "> click Next\n[sound] se_select"));
        Assert.Contains("[sound] se_get_hint", output);

        // A faded-out tune leaves the volume as it was for the next one.
        InProcess.Run(Host.NewPrefs(), () =>
        {
            // Boot starts the game in this process. RunSeconds advances engine time by one second,
            // past the 0.5 s fade, before the volume is read.
            FillHost.Boot();
            var audio = Belravio.ManagerBase<Belravio.AudioManager>.Instance;
            audio.StopBGMWithFade(0.5f);
            UnityEngine.EngineHost.RunSeconds(1);
            Assert.Equal(1f, audio.GetVolume());
        });
    }

    [Fact]
    public void DragFillsAdjacentUndoesBackAndIgnoresOthers()
    {
        // Three steps from the start fill three panels. Dragging onto the second cell undoes back
        // to it without a fill sound. From there, the jump to the fifth cell is ignored and only
        // the third cell fills.
        string output = Host.Run(Host.NewPrefs(), "swipe 1;click Level 1;click 1;" + Drag(1, 1, 0, 1, 2, 3) + ";screen;"
            + Drag(1, 1, 1) + ";screen;" + Drag(1, 1, 1, 4, 2) + ";screen");
        string[] screens = output.Split("> screen");
        // screens[0] is the output before the first screen, so it holds the three sounds of the
        // first drag.
        Assert.Equal(new[] { 3, 0, 1 }, screens.Take(3).Select(s => Host.Count(s, "se_color_fill")).ToArray());
        Assert.Contains(Board(1, 1, i => i <= 3 ? '#' : '.'), screens[1]);
        Assert.Contains(Board(1, 1, i => i <= 1 ? '#' : '.'), screens[2]);
        Assert.Contains(Board(1, 1, i => i <= 2 ? '#' : '.'), screens[3]);
    }

    [Fact]
    public void HintCountOrderAndNextStagesAllowance()
    {
        // Stage 2-2 allows 2 hints and stage 2-3 allows 3.
        Assert.Equal(new[] { 2, 3 }, new[] { Hints(2, 2), Hints(2, 3) });
        // With five hint items, four Hint clicks on stage 2-3 give three hints. The fourth click
        // plays se_button_no_hint, and 5 - 3 = 2 items are left.
        string output = Host.Run(Prefs(hints: 5), "swipe 1;click Level 2;click 2;" + Host.Clear("Beginner", 2, 2)
            + ";click Next;click Hint;screen;click Hint;screen;click Hint;click Hint;screen");
        string[] screens = output.Split("> screen");
        Assert.Contains("Level 2 - 3", screens[1]);
        Assert.Contains(Board(2, 3, i => i == 0 ? '#' : i <= 5 ? 'h' : '.'), screens[1]);
        // The first hint also puts particles on the screen.
        Assert.Contains(" particles\n", screens[1]);
        Assert.Contains(Board(2, 3, i => i == 0 ? '#' : i <= 10 ? 'h' : '.'), screens[2]);
        Assert.Equal(3, Host.Count(output, "[sound] se_button_hint"));
        Assert.Equal(1, Host.Count(output, "[sound] se_button_no_hint"));
        Assert.Contains("Hint · 2", screens[3]);
    }

    [Fact]
    public void ResultDialogsBothCloseBeforeRectangleAndNext()
    {
        string prefs = Prefs(review: 19);
        // On a count of 19, the clear of stage 1-3 opens the hint dialog and the review dialog
        // together. Next and Later stay locked while OK is pressable.
        string output = Host.Run(prefs, "swipe 1;click Level 1;click 3;" + Host.Clear("Beginner", 1, 3)
            + ";screen;click OK;screen;click Review;screen;click Next;screen", "ja_JP.UTF-8");
        string[] screens = output.Split("> screen");
        Assert.Contains("[button] 次へ (locked)", screens[1]);
        Assert.Contains("[button] あとで (locked)", screens[1]);
        Assert.Contains("[button] OK (pressable)", screens[1]);
        // After OK, Later becomes pressable, but Next stays locked until the review dialog closes.
        Assert.Contains("[button] 次へ (locked)", screens[2]);
        Assert.Contains("[button] あとで (pressable)", screens[2]);
        // The rectangle banner waits until both dialogs are closed. Review opens the store page
        // and sets the count to -1.
        Assert.DoesNotContain("Rectangle", screens[0] + screens[1]);
        Assert.Contains("[url] market://details?id=com.example.fill", screens[2]);
        Assert.Contains("[ad] banner Rectangle shown", screens[2]);
        Assert.Contains("[button] 次へ (pressable)", screens[3]);
        Assert.Contains("Level 1 - 4", screens[4]);
        Assert.Equal(-1, ReviewCount(prefs));
    }

    [Fact]
    public void NextAfterStage100GoesToMainOnThisOrTheNextModesPage()
    {
        string prefs = Host.NewPrefs();
        // Opens stage 100 of levels 1 and 5 directly, without any clears.
        InProcess.Run(prefs, () =>
        {
            PreferenceManager.SetUnlockedMaxStageBeginner(1, 100);
            PreferenceManager.SetUnlockedMaxStageBeginner(5, 100);
        });
        // Next after stage 100 goes to Main. From level 1 it lands on Beginner's own page 2; from
        // level 5, the mode's last level, it lands on page 3, the next mode's page.
        string output = Host.Run(prefs, "swipe 1;click Level 1;click 100;" + Host.Clear("Beginner", 1, 100) + ";click OK;click Next;screen;"
            + "click Level 5;click 100;" + Host.Clear("Beginner", 5, 100) + ";click OK;click Next;screen");
        string[] screens = output.Split("> screen");
        Assert.Contains("[scene] Main, page 2 / 5", screens[1]);
        Assert.Contains("[scene] Main, page 3 / 5", screens[2]);
    }
}
