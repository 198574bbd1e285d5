/*
 * Runs the screen flow: ChangeState records the new state, lets the gamefield move figures only in
 * Play and opens the state's window through the HUDManager singleton. Start enters MainMenu.
 * PrePlay also activates and empties the gamefield, so each attempt begins with no placed figures.
 * Lose shows the lose window in level mode and the endless result window otherwise, both given the
 * block count and height. PauseGame and UnpauseGame only set the time scale and leave the state
 * alone.
 */
using CyneVik.StonePillar.gamefield;
using UnityEngine;

namespace CyneVik.StonePillar;

/// <summary>
/// Holds the game mode and state; each state opens its window through HUDManager. The game begins
/// in MainMenu.
/// </summary>
public class GameplayManager : Singleton<GameplayManager>
{
    public Gamefield gamefield;
    public GameMode gameMode;
    public HudMainMenuState gameState;

    void Start()
    {
        ChangeState(HudMainMenuState.MainMenu);
    }

    public void ChangeGameMode(GameMode mode)
    {
        gameMode = mode;
    }

    public void ChangeState(HudMainMenuState state)
    {
        var hud = Singleton<HUDManager>.Instance;
        gameState = state;
        // Figures move only in Play; the held figure stays through Pause and goes on after it.
        gamefield.isPlaying = state == HudMainMenuState.Play;

        switch (state)
        {
            case HudMainMenuState.MainMenu:
                hud.mainMenuWindow.OpenWindow();
                break;
            case HudMainMenuState.SelectMode:
                hud.selectModeWindow.OpenWindow();
                break;
            case HudMainMenuState.SelectLevels:
                hud.selectLevelsWindow.OpenWindow();
                break;
            case HudMainMenuState.PrePlay:
                gamefield.gameObject.SetActive(true);
                gamefield.ClearField();
                hud.targetWindow.OpenWindow();
                break;
            case HudMainMenuState.Play:
                hud.inGameWindow.OpenWindow();
                break;
            case HudMainMenuState.Pause:
                hud.pauseWindow.OpenWindow();
                break;
            case HudMainMenuState.Lose:
                if (gameMode == GameMode.Levels)
                    hud.loseWindow.OpenWindow(gamefield.GetCountBlock(), gamefield.GetHeight());
                else
                    hud.completeEndlessWindow.OpenWindow(gamefield.GetCountBlock(), gamefield.GetHeight());
                break;
        }
    }

    public void PauseGame()
    {
        // A time scale of 0 makes the scaled frame time 0, which stops falling figures but not
        // Update.
        Time.timeScale = 0f;
    }

    public void UnpauseGame()
    {
        Time.timeScale = 1f;
    }
}
