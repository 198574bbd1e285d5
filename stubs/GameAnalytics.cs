// Stand-in for the GameAnalytics service: each event is recorded and written as one line.
using System;
using System.Collections.Generic;

namespace CyneVik.Utils;

public static class GameAnalytics
{
    public static readonly List<string> events = new List<string>();

    static void Send(string name)
    {
        events.Add(name);
        Console.WriteLine("GameAnalytics: " + name);
    }

    public static void OnLevelFinish() => Send("level finish");
    public static void OnLevelFail() => Send("level fail");
    public static void OnLevelQuit() => Send("level quit");
    public static void OnLevelRestart() => Send("level restart");
    public static void OnButtonClicked(string button) => Send("button " + button);
}
