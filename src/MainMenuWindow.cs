/*
 * The main menu. Each open triggers the show animation, then hides and clears the gamefield. The
 * buttons exit through AdManager, go to mode selection, or open rate, achievement and leaderboard
 * screens.
 */
using UnityEngine;
using CyneVik.StonePillar;
using CyneVik.Ads;
using CyneVik.Utils;
using CyneVik.HighScore;

public class MainMenuWindow : WindowPopup
{
    public override void OpenWindow()
    {
        base.OpenWindow();
        // This happens on every open, whichever screen led here.
        Singleton<GameplayManager>.Instance.gamefield.gameObject.SetActive(false);
        Singleton<GameplayManager>.Instance.gamefield.ClearField();
    }


    public void Button_Exit()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        AdManager.Instance.ShowBeforeExit();
    }


    public void Button_GoSelectMode()
    {
        CloseWindow();
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        Singleton<GameplayManager>.Instance.ChangeState(HudMainMenuState.SelectMode);
    }


    public void Button_RateUs()
    {
        Singleton<RateUsManager>.Instance.RateUsAction();
        // Only this rate button also logs an analytics click, tagged "rateUs_MainMenu".
        GameAnalytics.OnButtonClicked("rateUs_MainMenu");
    }

    public void Button_ShowAchivments()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        GpGames.ShowAchievementsUI();
    }

    public void Button_ShowLeaderboard()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        GpGames.ShowLeaderboardUI(0);
    }
}
