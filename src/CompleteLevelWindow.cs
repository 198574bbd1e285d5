/*
 * Shows the win screen for a level. OpenWindow hides the HUD and fills block count, height and
 * score the same way as the endless screen. It saves stars for the selected level, unlocks the
 * next one, sends analytics and tracker events and reports the completion to AchievementManager
 * before opening. The buttons go home, restart, advance to the next level or open the Play Games
 * screens.
 */
using UnityEngine;
using UnityEngine.UI;
using CyneVik.StonePillar;
using CyneVik.Utils;
using CyneVik.HighScore;
using CyneVik.Ads;

public class CompleteLevelWindow : WindowPopup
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

        var score = countBlock + Mathf.RoundToInt(height);
        totalScoreText.text = score.ToString();

		// The star count is fixed at 3 and does not depend on the score computed above.
		var star = 3;
		Singleton<LevelManager>.Instance.SetCountStars (LevelManager.GetSelectedLevel (), star);
        Singleton<LevelManager>.Instance.UnlockNextLevel();


        GameAnalytics.OnLevelFinish();

        // The event name is "level" followed by the zero-based selected index, so index 4 sends
        // "level4".
        Click4OfferEventTracker.SendEvent("level" + LevelManager.GetSelectedLevel().ToString());

        Singleton<AchievementManager>.Instance.OnCompleteLevel(LevelManager.GetSelectedLevel());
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


    public void Button_NextLevel()
    {

        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        CloseWindow();
        // The selection is advanced before switching to PrePlay, so that state starts from the
        // advanced selection.
        Singleton<LevelManager>.Instance.SetNextLevel();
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
