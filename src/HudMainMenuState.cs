/*
 * Lists the game states; GameplayManager.ChangeState opens a window for each.
 */
namespace CyneVik.StonePillar;

public enum HudMainMenuState
{
    MainMenu,
    SelectMode,
    SelectLevels,
    PrePlay,
    Play,
    Pause,
    Lose
}
