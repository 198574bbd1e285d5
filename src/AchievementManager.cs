using CyneVik.Utils;
using UnityEngine;

namespace CyneVik.HighScore;

/// <summary>
/// Tells Play Games of the endless best height (leaderboard 0) and of each completed level.
/// </summary>
public class AchievementManager : MonoBehaviour
{
    public void OnLoseEndless(float height)
    {
        GpGames.ReportScore(0, height);
    }

    public void OnCompleteLevel(int indexLevel)
    {
        GpGames.UnlockAchievement("level" + (indexLevel + 1));
    }
}
