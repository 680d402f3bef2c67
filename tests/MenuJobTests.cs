// The start, the Main menu, levels, mode locks, Stage Select, social, language, saved data.
using fill;
using Xunit;

/// <summary>
/// Each test drives a child session through Host.Run and reads what it printed. Any progress a test
/// needs beforehand is first written into the prefs file in this process, so the session starts
/// from it.
/// </summary>
public class MenuJobTests
{
    // Clears stages 1..count of each Beginner level with the game's own progress code.
    static string Cleared(int levels, int count)
    {
        string prefs = Host.NewPrefs();
        // The writes finish before Run returns, so a session started afterwards on the same file
        // sees them. Cleared(1, 100), for example, makes Level 1 show 100 / 100.
        InProcess.Run(prefs, () =>
        {
            for (int level = 1; level <= levels; level++)
            {
                for (int stage = 1; stage <= count; stage++)
                {
                    StageMode.Beginner.UpdateCompleteStates(level, stage);
                }
            }
        });
        return prefs;
    }

    [Fact]
    public void StartShowsBannerAndOpensMainOnTitlePage()
    {
        string output = Host.Run(Host.NewPrefs(), "screen");
        Assert.Contains("[ad] banner Banner shown", output);
        Assert.DoesNotContain("interstitial", output);
        Assert.Contains("[scene] Main, page 1 / 5\nOne-Stroke Puzzle", Host.LastScreen(output));
    }

    [Fact]
    public void MainMenuPagesSwipeArrowsAndReturnPage()
    {
        // All 500 Beginner stages are cleared, hence 500 / 500 and the trophy. Split on ">
        // screen", part 0 holds what came before the first screen. Part n holds the output of the
        // nth screen and of the commands after it.
        string output = Host.Run(Cleared(5, 100), "swipe -1;swipe 1;screen;click >;screen;click <;click Level 2;click Back;screen");
        string[] parts = output.Split("> screen");
        // Swiping back from page 1 plays no slide sound, so none may appear before the next swipe
        // is echoed.
        Assert.DoesNotContain("se_slide", parts[0].Substring(0, parts[0].IndexOf("> swipe 1")));
        Assert.Contains("> swipe 1\n[sound] se_slide", output);
        Assert.Contains("[scene] Main, page 2 / 5\nBeginner\n500 / 500\n[image] trophy", parts[1]);
        Assert.Contains("[scene] Main, page 3 / 5\nExpert\n0 / 500", parts[2]);
        // After Level 2 and then Back, Main comes back on page 2, the page it was left from.
        Assert.Contains("[scene] Main, page 2 / 5\nBeginner", parts[3]);
    }

    [Fact]
    public void LevelButtonsShowCountsAndOpenStageSelect()
    {
        string output = Host.Run(Cleared(1, 100), "swipe 1;screen;click Level 3;screen");
        string main = output.Split("> screen")[1];
        // Only the fully cleared level carries the complete marker. The other levels are matched
        // up to the newline, so any trailing marker on them would fail the assert.
        Assert.Contains("[button] Level 1 · 100 / 100 (pressable) complete", main);
        for (int level = 2; level <= 5; level++)
        {
            Assert.Contains("[button] Level " + level + " · 0 / 100 (pressable)\n", main);
        }
        Assert.Contains("[scene] StageSelect\n[button] Back (pressable)\nBeginner\nLevel 3", Host.LastScreen(output));
    }

    [Fact]
    public void LockedModeShowsPanelAsksStoreAndGoesAfter250Clears()
    {
        string prefs = Host.NewPrefs();
        string output = Host.Run(prefs, "swipe 2;click Unlock now;screen");
        string screen = Host.LastScreen(output);
        // The child answers purchases as unpaid, so after Unlock now the Expert page still shows
        // its lock panel.
        Assert.Contains("[store] purchase UnlockExpert unpaid", output);
        Assert.Contains("[button] Level 1 · 0 / 100 (locked)", screen);
        Assert.Contains("Locked\nClear 250 stages of Beginner to play Expert.\n[button] Unlock now · ¥240 {#4085E6} (pressable)", screen);
        InProcess.Run(prefs, () =>
        {
            for (int stage = 1; stage <= 250; stage++)
            {
                // The stage numbers 1 to 250 are spread 50 to a level. Number 1 gives level 1
                // stage 1, 51 gives level 2 stage 1, and 250 gives level 5 stage 50.
                StageMode.Beginner.UpdateCompleteStates((stage - 1) / 50 + 1, (stage - 1) % 50 + 1);
            }
        });
        // A new session on the same file reads the 250 clears, and the Expert page opens without
        // its panel.
        screen = Host.LastScreen(Host.Run(prefs, "swipe 2;screen"));
        Assert.Contains("[button] Level 1 · 0 / 100 (pressable)", screen);
        Assert.DoesNotContain("Locked", screen);
        Assert.DoesNotContain("Unlock now", screen);
    }

    [Fact]
    public void StageSelectShowsCellsAndOpensOnlyOpenStages()
    {
        // Only stage 1-1 is cleared before the session starts.
        string output = Host.Run(Cleared(1, 1), "swipe 1;click Level 1;screen;click 5;click 1;screen");
        string select = output.Split("> screen")[1];
        Assert.Contains("[scene] StageSelect\n[button] Back (pressable)\nBeginner\nLevel 1 {#4DB866}\n1 / 100\n"
            + "[button] 1 {#4DB866} (pressable) clear\n[button] 2 (pressable) open\n[button] 3 (pressable) open hint\n"
            + "[button] 4 (pressable) open\n[button] 5 {#999999} (pressable) locked\n", select);
        // The 101 buttons are Back plus 100 stage cells. With stage 1 cleared and stages 2 to 4
        // open, the other 96 are locked, and 4 of those locked ones are also marked present.
        Assert.Equal(101, Host.Count(select, "[button]"));
        Assert.Equal(96, Host.Count(select, " locked"));
        Assert.Equal(4, Host.Count(select, " locked present"));
        // Clicking the locked stage 5 prints nothing, not even a sound. Only the click on stage 1
        // plays se_select and opens Game.
        Assert.Contains("> click 5\n> click 1\n[sound] se_select", output);
        Assert.Contains("[scene] Game\nBeginner\nLevel 1 - 1", Host.LastScreen(output));
    }

    [Fact]
    public void TitlePageButtonsSignInAndShowLeaderboardAndAchievements()
    {
        string output = Host.Run(Host.NewPrefs(), "click Leaderboard;click Achievements;swipe 1;click Level 1;click 1;" + Host.Clear("Beginner", 1, 1));
        // The first social button signs in before it shows anything. The second, already signed
        // in, shows its list at once.
        Assert.Contains("> click Leaderboard\n[social] signed in\n[social] show leaderboard\n> click Achievements\n[social] show achievements", output);
        // Signed in, a clear reports the score and the achievements.
        Assert.Contains("[sound] se_clear\n[social] report score YOUR_LEADERBOARD_ID 1\n[social] report progress", output);
    }

    [Fact]
    public void TextsFollowTheDeviceLanguage()
    {
        // The third argument sets LANG and LC_ALL of the child. The Japanese lock text still names
        // the modes in English.
        string ja = Host.Run(Host.NewPrefs(), "screen;swipe 2;screen", "ja_JP.UTF-8");
        string en = Host.Run(Host.NewPrefs(), "screen;swipe 2;screen");
        Assert.Contains("一筆書きパズル\n[button] ランキング (pressable)\n[button] 実績 (pressable)\n[button] おすすめ", ja);
        Assert.Contains("エキスパート\n0 / 500", ja);
        Assert.Contains("ロック中\nBeginnerを250ステージクリアするとExpertが遊べます。\n[button] 今すぐ解放", ja);
        Assert.Contains("One-Stroke Puzzle\n[button] Leaderboard (pressable)\n[button] Achievements (pressable)\n[button] Recommended", en);
        Assert.Contains("Expert\n0 / 500", en);
        Assert.Contains("Locked\nClear 250 stages of Beginner to play Expert.\n[button] Unlock now", en);
    }

    [Fact]
    public void ProgressAndHintItemsSurviveRestart()
    {
        string prefs = Host.NewPrefs();
        // Clearing stage 1-3 earns the hint item that the next session shows as Hint · 1 on stage
        // 1-4.
        Host.Run(prefs, "swipe 1;click Level 1;click 3;" + Host.Clear("Beginner", 1, 3) + ";wait 3");
        bool installDateSaved = false;
        // The first session must also have saved its install time, which is read back here through
        // the game's serializer.
        InProcess.Run(prefs, () => installDateSaved =
            PlayerPrefsSerializer.GetData<ApplicationInfoObject>("ApplicationInfoObject.Singleton").ExistInstallDateTime());
        Assert.True(installDateSaved);
        string output = Host.Run(prefs, "swipe 1;screen;click Level 1;click 4;screen");
        Assert.Contains("1 / 500\n[button] Level 1 · 1 / 100 (pressable)", output);
        Assert.Contains("[button] Hint · 1 (pressable)", Host.LastScreen(output));
    }
}
