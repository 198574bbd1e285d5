/*
 * Tests the game by sending it text commands through Program and checking the screen string each
 * command returns. The constructor points PlayerPrefs at a new temporary file, captures console
 * output and starts the program, so every test begins at the main menu. Commands name a window and
 * a button, or give press, release and wait input; tests compare the returned screen or inspect
 * scene objects found with FindObjectOfType. Parallel runs are disabled because the tests share
 * the console, PlayerPrefs.path and the scene. Some tests call Program.Start again partway through
 * to check what saved progress keeps.
 */
using System;
using System.IO;
using System.Linq;
using CyneVik.StonePillar;
using CyneVik.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program anew on empty saved progress and plays it with the host's commands.
public class GameTests
{
    /// <summary>
    /// Each command is a window name followed by the button method to press; these two go from the
    /// main menu to the level list.
    /// </summary>
    static readonly string[] LEVELS = { "MainMenuWindow Button_GoSelectMode", "SelectModeWindow Button_GoSelectLevel_Levels" };
    /// <summary>
    /// The item with no index picks the first level, and the last command starts it, which gives
    /// the InGameWindow screen for level 1.
    /// </summary>
    static readonly string[] PLAY_LEVEL_1 = LEVELS.Concat(new[] { "LevelItemPrefab Button_SelectLevel", "TargetWindow Button_PlayGame" }).ToArray();

    /// <summary>
    /// Tests search this for messages that go only to the console, such as "signed in", "rating
    /// page" and the leaderboard lines.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // A new empty file gives each test empty progress, so no stars, pages or best heights
        // carry over from earlier tests.
        PlayerPrefs.path = Path.GetTempFileName();
        // This is set before Start so the sign-in message written during startup is captured.
        Console.SetOut(output);
        Program.Start();
    }

    /// <summary>
    /// ToList forces every lazy Select call to run in order; only the last screen is returned. An
    /// empty call makes Last throw.
    /// </summary>
    static string Run(params string[] commands) => commands.Select(Program.Command).ToList().Last();

    /// <summary>
    /// The press is at screen y 640; the tests use x 400 to land on the pillar, 0 to miss, and 720
    /// in endless mode.
    /// </summary>
    static string Drop(int x) => Run("press " + x + " 640", "release", "wait 90");

    /// <summary>
    /// The lookup runs on every access, so after a restart it finds whichever GameplayManager is in
    /// the scene at that moment.
    /// </summary>
    static GameplayManager Gameplay => Object.FindObjectOfType<GameplayManager>();

    [Fact]
    public void StartSignsInAndOpensTheMainMenu()
    {
        Assert.Equal("MainMenuWindow: \n", Program.Screen());
        Assert.Contains("signed in", output.ToString());
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }

    [Fact]
    public void MainMenuButtonsReachTheirStandInsAndExitQuits()
    {
        Run("MainMenuWindow Button_RateUs", "MainMenuWindow Button_ShowAchivments", "MainMenuWindow Button_ShowLeaderboard");
        // (.|\n)* lets the match cross lines, because . does not match a newline; the four
        // messages must appear in this order.
        Assert.Matches("rating page.*\n.*rateUs_MainMenu(.|\n)*achievements(.|\n)*leaderboard 0", output.ToString());
        Assert.Equal("SelectModeWindow: \n", Run("MainMenuWindow Button_GoSelectMode"));
        Run("SelectModeWindow Button_GoMenu", "MainMenuWindow Button_Exit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void ModeSelectionOpensEndlessTargetsAndGoesBack()
    {
        Run("MainMenuWindow Button_GoSelectMode");
        Assert.Equal("MainMenuWindow: \n", Run("SelectModeWindow Button_GoMenu"));
        Run("MainMenuWindow Button_GoSelectMode");
        Assert.Equal("TargetWindow: ∞ | ∞\n", Run("SelectModeWindow Button_GoSelectLevel_Endless"));
    }

    [Fact]
    public void LevelListTurnsPagesKeepsThePageAndLocksLevels()
    {
        var firstPage = Run(LEVELS);
        // Level 1 is open and every later level is followed by "locked". The page ends at 20 with
        // a ">" item, so a page holds twenty levels.
        Assert.StartsWith("SelectLevelsWindow: 1 | 2 | locked | 3 | locked", firstPage);
        Assert.EndsWith("20 | locked | >\n", firstPage);
        // On the first page, PrevPage does nothing, and NextPage does nothing on the last page.
        Assert.Equal(firstPage, Run("SelectLevelsWindow Button_PrevPage"));
        var lastPage = Run("SelectLevelsWindow Button_NextPage");
        Assert.Equal("SelectLevelsWindow: < | 21 | locked | 22 | locked | 23 | locked | 24 | locked | 25 | locked\n", lastPage);
        Assert.Equal(lastPage, Run("SelectLevelsWindow Button_NextPage"));

        Program.Start();
        // After a restart the list opens on the last page it showed, so the current page is saved
        // with the progress.
        Assert.Equal(lastPage, Run(LEVELS));
        Assert.Equal(firstPage, Run("SelectLevelsWindow Button_PrevPage"));
        // Pressing the item addressed as #1 leaves the list screen unchanged and opens no target
        // popup.
        Assert.Equal(firstPage, Run("LevelItemPrefab#1 Button_SelectLevel"));
        Assert.Equal("SelectModeWindow: \n", Run("SelectLevelsWindow Button_GoBack"));
    }

    /// <summary>
    /// Restarts first so each call begins at the main menu. The index is zero-based: 0 opens the
    /// target popup of the level that PLAY_LEVEL_1 plays.
    /// </summary>
    static string Targets(int level)
    {
        Program.Start();
        Run(LEVELS);
        return Run("SelectLevelsWindow Botton_LevelsCallback " + level);
    }

    [Fact]
    public void TargetsPopupShowsTheLevelsTargetsAndPlayStartsAFrameLater()
    {
        Assert.Equal("TargetWindow: 2\n", Targets(1));
        // Level index 1 has only a height target, so its count block is hidden; for index 0 the
        // height block is hidden.
        Assert.False(Object.FindObjectOfType<TargetWindow>().countBlockTargetObj.activeSelf);
        Assert.Equal("TargetWindow: 3 | 2\n", Targets(2));
        Assert.Equal("TargetWindow: 3\n", Targets(0));
        Assert.False(Object.FindObjectOfType<TargetWindow>().heightTargetObj.activeSelf);

        Object.FindObjectOfType<TargetWindow>().Button_PlayGame();
        // Play goes to PrePlay first and reaches Play only after the next Player.Frame.
        Assert.Equal(HudMainMenuState.PrePlay, Gameplay.gameState);
        Player.Frame();
        Assert.Equal(HudMainMenuState.Play, Gameplay.gameState);
    }

    [Fact]
    public void PlayHoldsMovesRotatesAndDropsAFigureOntoThePillar()
    {
        Assert.Equal("InGameWindow: Lvl. 1 | 0/3\n", Run(PLAY_LEVEL_1));
        var gamefield = Gameplay.gamefield;
        Run("press 400 640");
        var held = gamefield.ruletContainer.GetComponentsInChildren<FigurePrefab>(false).Single();
        Assert.Single(gamefield.blockPreviewContainer.GetComponentsInChildren<FigurePrefab>(true));
        // The held figure's x follows the press point converted to world space.
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(400f, 0f)).x, held.transform.position.x);

        Run("InGameWindow Button_RotateLeft");
        // RotateLeft from 0 gives 1. Two RotateRight presses then go 1 to 0 to 3, so the index
        // wraps modulo four.
        Assert.Equal(1, held.IndexRotate);
        Run("InGameWindow Button_RotateRight", "InGameWindow Button_RotateRight");
        Assert.Equal(3, held.IndexRotate);

        // Overlapping the pillar, the figure shows transparent and is not dropped.
        held.transform.position = new Vector3(0f, -6f);
        Run("release", "wait 30");
        Assert.Equal(0.7f, held.allSprites[0].color.a);
        held.transform.position = new Vector3(0f, 7f);
        // Placing the figure raises the HUD count from 0/3 to 1/3.
        Assert.Equal("InGameWindow: Lvl. 1 | 1/3\n", Run("press 400 640", "release", "wait 60"));
        Assert.True(gamefield.GetHeight() >= 1f);
    }

    [Fact]
    public void ALevelWonSavesItsStarsAndOpensTheNext()
    {
        Run(PLAY_LEVEL_1);
        // The three drops meet the count target of three, and EndsWith checks only the last
        // screen.
        var screen = Drop(400) + Drop(400) + Drop(400);
        var height = Gameplay.gamefield.GetHeight();
        // The fields are figures placed, height to two decimals, and placed plus rounded height.
        // For example, a height of 4.37 shows "4.37" and a score of 3 + 4 = 7.
        Assert.EndsWith($"CompleteLevelWindow: 3 | {height:F2} | {3 + Mathf.RoundToInt(height)}\n", screen);
        Assert.Contains("level finish", GameAnalytics.events);
        // The tracker logs the zero-based "level0", while the achievement output names "level1".
        Assert.Contains("level0", Click4OfferEventTracker.events);
        Run("CompleteLevelWindow Button_ShowAchievments");
        Assert.Contains("level1", output.ToString());
        Assert.Equal("TargetWindow: 2\n", Run("CompleteLevelWindow Button_NextLevel"));

        Program.Start();
        // After a restart, level 1 shows three "*" stars and level 2 is unlocked, while level 3
        // stays locked.
        Assert.StartsWith("SelectLevelsWindow: 1 | * | * | * | 2 | 3 | locked", Run(LEVELS));
    }

    [Fact]
    public void ALevelWithOnlyAHeightTargetIsWonByHeight()
    {
        Run(LEVELS.Concat(new[] { "SelectLevelsWindow Botton_LevelsCallback 1", "TargetWindow Button_PlayGame" }).ToArray());
        // Each figure adds at least one to the height, so the second one reaches 2 at the latest.
        Drop(400);
        Assert.StartsWith("CompleteLevelWindow", Drop(400));
        Assert.True(Gameplay.gamefield.GetHeight() >= 2f);
    }

    [Fact]
    public void AFigureThatMissesThePillarLosesTheLevel()
    {
        Run(PLAY_LEVEL_1);
        // A figure that misses the pillar ends the level with every result field at zero.
        Assert.Equal("LoseWindow: 0 | 0 | 0\n", Drop(0));
        Assert.Contains("level fail", GameAnalytics.events);
        Assert.Equal("TargetWindow: 3\n", Run("LoseWindow Button_RestartLevel"));
    }

    [Fact]
    public void EndlessEndsWithItsResultAndKeepsTheBestHeight()
    {
        Run("MainMenuWindow Button_GoSelectMode", "SelectModeWindow Button_GoSelectLevel_Endless", "TargetWindow Button_PlayGame");
        Drop(400);
        var height = Gameplay.gamefield.GetHeight();
        // The drop at 720 misses, so the result still counts one figure and the height measured
        // before it.
        Assert.Equal($"CompleteEndlessWindow: 1 | {height:F2} | {1 + Mathf.RoundToInt(height)}\n", Drop(720));
        Run("CompleteEndlessWindow Button_RestartLevel", "TargetWindow Button_PlayGame");
        Drop(0);
        Run("CompleteEndlessWindow Button_ShowLeaderboard");
        // The second run places nothing, so the stored best keeps the first run's height.
        Assert.Equal(height, PlayerPrefsX.GetFloat("bestHeightEndless"));
        Assert.EndsWith($"Play Games leaderboard 0: {height:F2}\n", output.ToString());
    }

    [Fact]
    public void PauseStopsTheFallUntilContinueAndCanRestartOrGoHome()
    {
        Run(LEVELS.Concat(new[] { "LevelItemPrefab Button_SelectLevel" }).ToArray());
        Assert.Equal("TargetWindow: 3\n", Run("InGameWindow Button_Pause"));
        Run("TargetWindow Button_PlayGame", "press 400 640", "release", "wait 5");
        // The dropped figure is the one parented directly to the gamefield, which tells it apart
        // from the preview figure.
        var falling = Object.FindObjectsOfType<FigurePrefab>().Single(f => f.transform.parent == Gameplay.gamefield.transform).CurrentFigure.transform;
        Assert.Equal("PauseWindow: \n", Run("InGameWindow Button_Pause"));
        var y = falling.position.y;
        var particles = Object.FindObjectOfType<ParticleSystem>();
        Run("wait 10");
        Assert.Equal(y, falling.position.y);
        // During pause the figure stays still, but the particle system's time still advances.
        Assert.True(particles.time > 0f);

        Assert.Equal("InGameWindow: Lvl. 1 | 0/3\n", Run("PauseWindow Button_ContinueGame"));
        Run("wait 2");
        Assert.True(falling.position.y < y);
        Run("InGameWindow Button_Pause");
        Assert.Equal("TargetWindow: 3\n", Run("PauseWindow Button_RestartLevel"));
        // Unity's == reports a destroyed object as null, so the restart removed the falling
        // figure.
        Assert.True(falling == null);
        Run("TargetWindow Button_PlayGame", "InGameWindow Button_Pause");
        Assert.Equal("MainMenuWindow: \n", Run("PauseWindow Button_GoHome"));
        // Going home from pause leaves the time scale at 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void DragThresholdIsScaledByTheScreensDpi()
    {
        Assert.Equal(20, EventSystem.current.pixelDragThreshold);
    }

    [Fact]
    public void DeathLineSitsAtTheBottomCentreOfTheView()
    {
        var position = Gameplay.gamefield.GetComponentsInChildren<DeathCollider>(true)[0].transform.position;
        // Comparing a tuple of x and y leaves z out of the check.
        Assert.Equal((0f, -10f), (position.x, position.y));
    }

    [Fact]
    public void WindowTriggersAreSentOnceAndTheSpeedIsSet()
    {
        var window = Object.FindObjectOfType<SelectModeWindow>();
        window.OpenWindowFast();
        window.OpenWindow();
        window.CloseWindow();
        window.CloseWindow();
        // Opening twice and closing twice sends only one Show and one Hide, so a window already in
        // that state sends no further trigger.
        Assert.Equal(new[] { "Show", "Hide" }, window.animator.triggers);
        Assert.Equal(2f, window.animator.speed);
        window.SetSpeedAnim(1f);
        Assert.Equal(1f, window.animator.speed);
    }

    [Fact]
    public void TheTouchAreaIsARaycastTargetThatDrawsNothing()
    {
        var touchArea = Object.FindObjectOfType<NonDrawingGraphic>();
        var mesh = new VertexHelper();
        mesh.AddVert(new Vector3());
        touchArea.Rebuild(mesh);
        // Rebuild clears the vertex that was added, so the graphic draws nothing but still takes
        // raycasts.
        Assert.Equal(0, mesh.currentVertCount);
        Assert.True(touchArea.raycastTarget);
    }
}
