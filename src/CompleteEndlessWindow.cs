/*
 * Shows the end-of-run screen for endless mode. OpenWindow hides the in-game HUD and fills the
 * three texts with block count, height and combined score. It stores a new best height, then
 * triggers the open animation. The buttons close the window and move GameplayManager to another
 * state, or open the achievement, leaderboard or rate screens.
 */
using UnityEngine;
using UnityEngine.UI;
using CyneVik.StonePillar;
using CyneVik.Utils;
using CyneVik.HighScore;
using CyneVik.Ads;

public class CompleteEndlessWindow : WindowPopup
{
    [Header("Complete levels")]
    public Text countBlockText;
    public Text heightText;
    public Text totalScoreText;

    public void OpenWindow( int countBlock, float height )
    {
        Singleton<HUDManager>.Instance.inGameWindow.CloseWindow();


        countBlockText.text = countBlock.ToString();
        heightText.text = height.ToString("F2");

        // Score is blocks plus height rounded to a whole number: 12 blocks and height 7.6 give 12
        // + 8 = 20. Mathf.RoundToInt sends a .5 value to the even integer, so 2.5 counts as 2.
        var score = countBlock + Mathf.RoundToInt(height);
        totalScoreText.text = score.ToString();


        // An equal height also passes, so tying the stored best rewrites it and reports to
        // AchievementManager again.
        if (PlayerPrefsX.GetFloat("bestHeightEndless") <= height)
        {
            PlayerPrefsX.SetFloat("bestHeightEndless", height);

            Singleton<AchievementManager>.Instance.OnLoseEndless(height);
        }


        base.OpenWindow();
    }


    public void Button_GoHome()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        CloseWindow();
        Singleton<GameplayManager>.Instance.ChangeState(HudMainMenuState.MainMenu);

        GameAnalytics.OnLevelQuit();
    }


    public void Button_RestartLevel()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        CloseWindow();
        Singleton<GameplayManager>.Instance.ChangeState(HudMainMenuState.PrePlay);

        GameAnalytics.OnLevelRestart();
    }


    public void Button_ShowAchievments()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        GpGames.ShowAchievementsUI();
    }


    public void Button_RateUs()
    {
        Singleton<RateUsManager>.Instance.RateUsAction();
    }

    public void Button_ShowLeaderboard()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        GpGames.ShowLeaderboardUI(0);
    }

}
