/*
 * Mode choice screen. Both mode buttons set GameMode on GameplayManager before changing state.
 * Levels goes to the level picker, while Endless goes straight to PrePlay. Back returns to
 * MainMenu.
 */
using UnityEngine;
using CyneVik.StonePillar;

public class SelectModeWindow : WindowPopup {


	public void Button_GoMenu()
	{
		CloseWindow();
		Singleton<SoundManager>.Instance.PlayMenuClickSound();
		Singleton<GameplayManager>.Instance.ChangeState(HudMainMenuState.MainMenu);
	}

	public void Button_GoSelectLevel_Levels()
	{
		CloseWindow();
		Singleton<SoundManager>.Instance.PlayMenuClickSound();
		Singleton<GameplayManager>.Instance.ChangeGameMode (GameMode.Levels);
		Singleton<GameplayManager>.Instance.ChangeState(HudMainMenuState.SelectLevels);
	}

	public void Button_GoSelectLevel_Endless()
	{
        
        CloseWindow();
		Singleton<SoundManager>.Instance.PlayMenuClickSound();
		// The mode is set before the state change, so code reading gameMode during that change
		// sees Endless.
		Singleton<GameplayManager>.Instance.ChangeGameMode (GameMode.Endless);
		Singleton<GameplayManager>.Instance.ChangeState(HudMainMenuState.PrePlay);
	}
}
