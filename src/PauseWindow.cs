/*
 * The pause menu. Every action that leaves it unpauses GameplayManager before closing and changing
 * state. Continue reopens the HUD and switches to Play one frame later through a coroutine.
 */
using CyneVik.StonePillar;
using CyneVik.Utils;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PauseWindow : WindowPopup
{
    public void Button_GoHome()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        // UnpauseGame precedes every state change here, matching the PauseGame call made by
        // InGameWindow's pause button.
        Singleton<GameplayManager>.Instance.UnpauseGame();
        CloseWindow();
        Singleton<GameplayManager>.Instance.ChangeState(HudMainMenuState.MainMenu);

        GameAnalytics.OnLevelQuit();
    }


    public void Button_RestartLevel()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        Singleton<GameplayManager>.Instance.UnpauseGame();
        CloseWindow();
        Singleton<GameplayManager>.Instance.ChangeState(HudMainMenuState.PrePlay);

        GameAnalytics.OnLevelRestart();
    }


    public void Button_ContinueGame()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        Singleton<GameplayManager>.Instance.UnpauseGame();

        CloseWindow();
        // CloseWindow only sets the hide trigger and leaves the object active, so the coroutine
        // can still start on this component.
        StartCoroutine(InnerResumeGame());

        Singleton<HUDManager>.Instance.inGameWindow.OpenWindow();
    }

    IEnumerator InnerResumeGame()
    {
        // Play is set at the end of the frame, after the HUD has been reopened in this same frame.
        yield return new WaitForEndOfFrame();

        Singleton<GameplayManager>.Instance.ChangeState(HudMainMenuState.Play);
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
