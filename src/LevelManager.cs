using System.Collections.Generic;
using UnityEngine;

namespace CyneVik.StonePillar;

/// <summary>
/// The levels' targets and the saved progress: the selected level, each level's stars and the
/// unlocked levels. The first level is always open.
/// </summary>
public class LevelManager : Singleton<LevelManager>
{
    /// <summary>The status of a level that is not open yet; an open level's status is its stars.</summary>
    public const int LOCKED = -1;

    public List<LevelData> levelDatas;

    public static int GetSelectedLevel()
    {
        return PlayerPrefsX.GetInt("selectedLevel");
    }

    public static void SetSelectedLevel(int indexLevel)
    {
        PlayerPrefsX.SetInt("selectedLevel", indexLevel);
    }

    /// <summary>Endless mode has no targets.</summary>
    bool IsEndless()
    {
        return Singleton<GameplayManager>.Instance.gameMode == GameMode.Endless;
    }

    public int GetBlockTarget(int indexLevel)
    {
        return IsEndless() ? 0 : levelDatas[indexLevel].blockTarget;
    }

    public float GetHeightTargetLevel(int indexLevel)
    {
        return IsEndless() ? 0f : levelDatas[indexLevel].heightTarget;
    }

    public int GetLevelStatus(int indexLevel)
    {
        if (indexLevel != 0 && PlayerPrefsX.GetInt("unlockedLevel" + indexLevel) == 0)
            return LOCKED;
        return PlayerPrefsX.GetInt("starsLevel" + indexLevel);
    }

    public void SetCountStars(int indexLevel, int countStars)
    {
        PlayerPrefsX.SetInt("starsLevel" + indexLevel, countStars);
    }

    public void UnlockNextLevel()
    {
        PlayerPrefsX.SetInt("unlockedLevel" + (GetSelectedLevel() + 1), 1);
    }

    /// <summary>The last level has no next one: it stays selected.</summary>
    public void SetNextLevel()
    {
        SetSelectedLevel(Mathf.Min(GetSelectedLevel() + 1, levelDatas.Count - 1));
    }
}
