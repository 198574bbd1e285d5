/*
 * Passes saved integers and floats straight to PlayerPrefs; a key never saved reads as the
 * default, zero unless another is given. LevelManager relies on that zero: an unsaved level other
 * than the first is locked, and any unsaved level has no stars.
 */
using UnityEngine;

namespace CyneVik.StonePillar;

/// <summary>
/// Saved values, kept by the engine's PlayerPrefs.
/// </summary>
public static class PlayerPrefsX
{
    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static float GetFloat(string key, float defaultValue = 0f)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }
}
