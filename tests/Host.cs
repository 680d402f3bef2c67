// Runs the example as its users do: a child process fed typed commands on standard input, with its own prefs file.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

static class Host
{
    static string Dir => AppContext.BaseDirectory;

    public static string NewPrefs() => Path.Combine(Path.GetTempPath(), "fill-test-" + Guid.NewGuid().ToString("N") + ".prefs.json");

    // Runs one session and answers everything it printed on standard output.
    public static string Run(string prefs, string commands, string lang = "C.UTF-8", string baseUrl = null)
    {
        var info = new ProcessStartInfo(Path.Combine(Dir, "fill-example"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        info.Environment["FILL_PREFS_PATH"] = prefs;
        info.Environment["LANG"] = lang;
        info.Environment["LC_ALL"] = lang;
        if (baseUrl != null)
        {
            info.Environment["FILL_WEB_BASE_URL"] = baseUrl;
        }
        using var process = Process.Start(info);
        var error = process.StandardError.ReadToEndAsync();
        var text = new System.Text.StringBuilder();
        var output = System.Threading.Tasks.Task.Run(() =>
        {
            var buffer = new char[4096];
            for (int n; (n = process.StandardOutput.Read(buffer, 0, buffer.Length)) > 0;)
            {
                lock (text) { text.Append(buffer, 0, n); }
            }
            return text.ToString();
        });
        string last = "";
        foreach (string command in (commands + ";quit").Split(';'))
        {
            // A test-side step: once the child has echoed the command before it, real time passes.
            if (command.StartsWith("~sleep "))
            {
                while (!output.IsCompleted && !Echoed(text, last))
                {
                    System.Threading.Thread.Sleep(20);
                }
                System.Threading.Thread.Sleep(int.Parse(command.Substring(7)) * 1000);
                continue;
            }
            process.StandardInput.WriteLine(last = command);
        }
        process.StandardInput.Close();
        if (!process.WaitForExit(120000))
        {
            process.Kill(true);
            throw new TimeoutException(output.Result);
        }
        return output.Result;
    }

    static bool Echoed(System.Text.StringBuilder text, string command)
    {
        lock (text) { return text.ToString().Contains("> " + command + "\n"); }
    }

    // The output of the last `screen` command.
    public static string LastScreen(string output) => output.Substring(output.LastIndexOf("> screen", StringComparison.Ordinal));

    // The stage data line of a stage: columns, rows, start cell, moves.
    public static string[] StageLine(string mode, int level, int stage) =>
        File.ReadAllLines(Path.Combine(Dir, "Resources", "Stages", mode + ".txt"))[(level - 1) * 100 + stage - 1].Split(' ');

    // The cells of a stage's solution in order, as world points "x,y" (column, -row).
    public static List<string> Solution(string mode, int level, int stage)
    {
        string[] line = StageLine(mode, level, stage);
        int columns = int.Parse(line[0]), start = int.Parse(line[2]);
        int x = start % columns, y = start / columns;
        var cells = new List<string> { x + "," + -y };
        foreach (char move in line.Length > 3 ? line[3] : "")
        {
            x += move == 'R' ? 1 : move == 'L' ? -1 : 0;
            y += move == 'D' ? 1 : move == 'U' ? -1 : 0;
            cells.Add(x + "," + -y);
        }
        return cells;
    }

    // A drag through the whole solution: the command that clears the stage.
    public static string Clear(string mode, int level, int stage) => "drag " + string.Join(" ", Solution(mode, level, stage));

    public static int Count(string text, string part)
    {
        int count = 0;
        for (int i = text.IndexOf(part, StringComparison.Ordinal); i >= 0; i = text.IndexOf(part, i + part.Length, StringComparison.Ordinal))
        {
            count++;
        }
        return count;
    }
}

// Work in this process (the engine stand-in and the game's own classes) on a prefs file; one at a time, since the
// engine and PlayerPrefs are process-wide.
static class InProcess
{
    static readonly object engine = new object();

    public static void Run(string prefs, Action action)
    {
        lock (engine)
        {
            Environment.SetEnvironmentVariable("FILL_PREFS_PATH", prefs);
            UnityEngine.EngineHost.Reset();
            action();
        }
    }
}
