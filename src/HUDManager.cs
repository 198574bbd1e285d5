/*
 * Holds one reference to each canvas window, all nine set when the game scene is built, so other
 * code opens any window through the HUDManager singleton.
 */
namespace CyneVik.StonePillar;

/// <summary>
/// The windows of the game's canvas.
/// </summary>
public class HUDManager : Singleton<HUDManager>
{
    public MainMenuWindow mainMenuWindow;
    public SelectModeWindow selectModeWindow;
    public SelectLevelsWindow selectLevelsWindow;
    public TargetWindow targetWindow;
    public InGameWindow inGameWindow;
    public PauseWindow pauseWindow;
    public LoseWindow loseWindow;
    public CompleteLevelWindow completeLevelWindow;
    public CompleteEndlessWindow completeEndlessWindow;
}
