// The game's rules, in this process: progress and its sums, the stage data, encrypted prefs, ad intervals.
using System;
using System.Collections.Generic;
using System.Linq;
using Belravio;
using fill;
using TelleLor;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void ClearsOpenStagesCountOnceAndReleaseTheNextMode()
    {
        InProcess.Run(Host.NewPrefs(), () =>
        {
            // Clearing stage 5 opens up to stage 8, just as clearing stage 1 opens up to 4 in the
            // menu test. Clearing 5 again leaves the count at 1.
            StageMode.Expert.UpdateCompleteStates(1, 5);
            Assert.Equal(8, StageMode.Expert.GetUnlockedMaxStage(1));
            StageMode.Expert.UpdateCompleteStates(1, 5);
            Assert.Equal(1, StageMode.Expert.GetCompleteCount(1));
            // Clearing 99 opens up to 100, the last stage. The states are zero-based, so stages 2,
            // 5 and 99 are indices 1, 4 and 98.
            StageMode.Expert.UpdateCompleteStates(1, 99);
            StageMode.Expert.UpdateCompleteStates(1, 2);
            Assert.Equal(100, StageMode.Expert.GetUnlockedMaxStage(1));
            Assert.Equal(new[] { 1, 4, 98 }, StageMode.Expert.GetCompleteState(1).Select((done, i) => done ? i : -1).Where(i => i >= 0));

            // The mode sums: levels 1 to 5 of each mode, and all four modes together.
            PreferenceManager.SetStageCompleteCountExpert(5, 7);
            PreferenceManager.SetStageCompleteCountMaster(2, 4);
            // Expert's sum is its three level-1 clears plus the 7 set for level 5, which makes 10.
            // Adding Master's 4 gives 14, since Beginner and Professional are 0 here.
            Assert.Equal(10, PreferenceManager.StageCompleteCountSummaryExpert);
            Assert.Equal(14, PreferenceManager.StageCompleteCountOfAll);

            // 249 Professional clears, then the 250th releases Master.
            var all = Enumerable.Repeat(true, 100).ToArray();
            for (int level = 1; level <= 2; level++)
            {
                PreferenceManager.SetStageCompleteStateProfessional(level, all);
                PreferenceManager.SetStageCompleteCountProfessional(level, 100);
            }
            // Levels 1 and 2 give 200. Level 3 has stages 1 to 48 marked but no count set. So the
            // sum reaches 250 after stage 50 only if the count is taken from the 50 marked states
            // rather than added one at a time.
            PreferenceManager.SetStageCompleteStateProfessional(3, all.Select((_, i) => i < 48).ToArray());
            StageMode.Professional.UpdateCompleteStates(3, 49);
            Assert.False(PreferenceManager.ReleasedMaster);
            StageMode.Professional.UpdateCompleteStates(3, 50);
            Assert.Equal(250, PreferenceManager.StageCompleteCountSummaryProfessional);
            Assert.True(PreferenceManager.ReleasedMaster);
            // Professional clears release Master only, and Professional itself stays unreleased.
            Assert.False(PreferenceManager.ReleasedProfessional);
        });
    }

    [Fact]
    public void EveryStageIsOnePathThroughEveryPanelOnce()
    {
        foreach (StageMode mode in new[] { StageMode.Beginner, StageMode.Expert, StageMode.Professional, StageMode.Master })
        {
            // Each mode's file holds 500 non-empty lines, five levels of 100.
            string[] lines = Resources.Load<TextAsset>("Stages/" + mode.GetName()).text.Split('\n', StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(500, lines.Length);
            foreach (string line in lines)
            {
                string[] fields = line.Trim().Split(' ');
                int columns = int.Parse(fields[0]), rows = int.Parse(fields[1]), start = int.Parse(fields[2]);
                Assert.InRange(columns, 1, (int)GameConst.MaxPanel.x);
                Assert.InRange(rows, 1, (int)GameConst.MaxPanel.y);
                Assert.InRange(start, 0, columns * rows - 1);
                int x = start % columns, y = start / columns;
                var visited = new HashSet<int> { start };
                // Start is a row-major index, so start % columns is its column. Every move must be
                // one of U, D, L or R, stay on the board and land on a cell not yet visited.
                foreach (char move in fields[3])
                {
                    Assert.Contains(move, "UDLR");
                    x += move == 'R' ? 1 : move == 'L' ? -1 : 0;
                    y += move == 'D' ? 1 : move == 'U' ? -1 : 0;
                    Assert.True(x >= 0 && x < columns && y >= 0 && y < rows, mode + ": " + line);
                    Assert.True(visited.Add(y * columns + x), mode + ": " + line);
                }
            }
        }
    }

    [Fact]
    public void EncryptedPrefsComeBackWhole()
    {
        InProcess.Run(Host.NewPrefs(), () =>
        {
            // Flags true at multiples of 3 and at the last index, numbers from 7 to 700, and a
            // long string with non-ASCII text must each read back equal.
            var flags = Enumerable.Range(0, 100).Select(i => i % 3 == 0 || i == 99).ToArray();
            var numbers = Enumerable.Range(1, 100).Select(i => i * 7).ToArray();
            string text = "{\"items\":\"" + string.Concat(Enumerable.Repeat("ヒント0123456789", 30)) + "\"}";
            CryptPlayerPrefs.SetBoolArray("flags", flags);
            CryptPlayerPrefs.SetIntArray("numbers", numbers);
            CryptPlayerPrefs.SetString("text", text);
            Assert.Equal(flags, CryptPlayerPrefs.GetBoolArray("flags"));
            Assert.Equal(numbers, CryptPlayerPrefs.GetIntArray("numbers"));
            Assert.Equal(text, CryptPlayerPrefs.GetString("text"));
        });
    }

    [Fact]
    public void AdIntervalLetsACategoryShowOncePerInterval()
    {
        var timer = new AdIntervalTimer();
        // NextGame, with no interval set or reset here, is not enabled even at 1000.
        Assert.False(timer.Enable(AdCategory.NextGame, 1000));
        timer.SetInterval(AdCategory.ReturnTop, 30);
        // ReturnTop, with a 30 s interval, is enabled at 5 before any reset.
        Assert.True(timer.Enable(AdCategory.ReturnTop, 5));
        timer.ResetTimer(AdCategory.ReturnTop, 100.9f);
        // After a reset at 100.9, 129.9 is refused and 130 is allowed. These asserts hold only if
        // the reset counts from 100, a whole second.
        Assert.False(timer.Enable(AdCategory.ReturnTop, 129.9f));
        Assert.True(timer.Enable(AdCategory.ReturnTop, 130));
    }

    [Fact]
    public void TimerFlagIsConsumableAgainAfterItsInterval()
    {
        InProcess.Run(Host.NewPrefs(), () =>
        {
            TimerFlag.Register("daily", 60);
            Assert.True(TimerFlag.IsConsumable("daily", 1000));
            // Consumed at 1000 with an interval of 60, the flag is still refused at 1060 and
            // allowed at 1061, so more than 60 seconds must pass.
            TimerFlag.Comsume("daily", 1000);
            Assert.False(TimerFlag.IsConsumable("daily", 1060));
            Assert.True(TimerFlag.IsConsumable("daily", 1061));
        });
    }
}
