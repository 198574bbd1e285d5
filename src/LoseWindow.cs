/*
 * Shows the lose screen. It hides the HUD and fills the texts with block count, whole-number
 * height and score. It then opens and reports the failure to analytics. The buttons go home,
 * restart or open the achievement, leaderboard and rate screens.
 */
using UnityEngine;
using UnityEngine.UI;
using CyneVik.StonePillar;
using CyneVik.Utils;
using CyneVik.Ads;
using CyneVik.HighScore;

public class LoseWindow : WindowPopup
{
    [Header("Complete levels")]
    public Text countBlockText;
    public Text heightText;
    public Text totalScoreText;


    public void OpenWindow( int countBlock, float height )
    {
        Singleton<HUDManager>.Instance.inGameWindow.CloseWindow();


        countBlockText.text = countBlock.ToString();
        // Unlike the completion screens, height is shown rounded to an integer, so 7.6 shows "8".
        // Score uses the same rounding, so both texts agree.
        heightText.text = Mathf.RoundToInt(height).ToString("F0");
        var score = countBlock + Mathf.RoundToInt(height);
        totalScoreText.text = score.ToString();

        Singleton<HUDManager>.Instance.inGameWindow.CloseWindow();
        base.OpenWindow();

        GameAnalytics.OnLevelFail();
    }


    public void Button_GoHome()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        CloseWindow();
        Singleton<GameplayManager>.Instance.ChangeState(HudMainMenuState.MainMenu);
    }


    public void Button_RestartLevel()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        CloseWindow();
        Singleton<GameplayManager>.Instance.ChangeState(HudMainMenuState.PrePlay);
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
