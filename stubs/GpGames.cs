// Stand-in for Play Games (sign-in, achievements, leaderboards): a local player, and what is
// reported is kept here and written out when its page is asked for.
using System;
using System.Collections.Generic;

namespace CyneVik.Utils;

public static class GpGames
{
    static readonly List<string> achievements = new List<string>();
    static readonly Dictionary<int, float> leaderboards = new Dictionary<int, float>();

    public static void Auth(Action onSuccess, Action onFailure)
    {
        Console.WriteLine("Play Games: signed in as the local player");
        onSuccess();
    }

    public static void UnlockAchievement(string id)
    {
        if (!achievements.Contains(id))
            achievements.Add(id);
    }

    public static void ReportScore(int leaderboard, float score) => leaderboards[leaderboard] = score;

    public static void ShowAchievementsUI() =>
        Console.WriteLine("Play Games achievements: " + string.Join(", ", achievements));

    public static void ShowLeaderboardUI(int leaderboard) =>
        Console.WriteLine("Play Games leaderboard " + leaderboard + ": " + (leaderboards.TryGetValue(leaderboard, out var score) ? score.ToString("F2") : "no score"));
}
