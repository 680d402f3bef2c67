// The host's part: the program. Boots the game, then runs one typed command a line from standard input.
using System;
using UnityEngine;

static class Program
{
    static int Main()
    {
        FillHost.Boot();
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            if (!FillHost.Run(line))
            {
                return 0;
            }
        }
        EngineHost.Quit();
        return 0;
    }
}
