/*
 * Runs the HUD during play. Opening it shows the gamefield's rotation and preview containers, a
 * level label in Levels mode, and a progress bar for each positive target of the selected level.
 * Each frame while it is open, Update pushes the gamefield's block count and height into the bars.
 * Closing hides both containers again. The buttons rotate the current figure or pause the game.
 */
using CyneVik.StonePillar;
using CyneVik.StonePillar.gamefield;
using CyneVik.UI;
using UnityEngine;
using UnityEngine.UI;

public class InGameWindow : WindowPopup
{
    Gamefield gamefield;

    [Header("Level text")]
    public GameObject levelNumberContainer;
    public Text levelNumberText;

    [Space(10)]
    public ItemCounterProgress progressBlock;
    public ItemCounterProgress progressHeight;

    void Awake()
    {
        // The reference is cached in Awake, so GameplayManager's gamefield must exist by then.
        // OpenWindow, Update, CloseWindow and the buttons all use it.
        gamefield = Singleton<GameplayManager>.Instance.gamefield;
    }


    public override void OpenWindow()
    {

        gamefield.ruletContainer.gameObject.SetActive(true);
        gamefield.blockPreviewContainer.gameObject.SetActive(true);

        if (Singleton<GameplayManager>.Instance.gameMode == GameMode.Levels)
        {


            levelNumberContainer.SetActive(true);
            // The selected level is zero-based, so index 0 shows "Lvl. 1".
            levelNumberText.text = "Lvl. " + (LevelManager.GetSelectedLevel() + 1);
        }
        else
        {
            levelNumberContainer.SetActive(false);
        }

        var targetBlock = Singleton<LevelManager>.Instance.GetBlockTarget(LevelManager.GetSelectedLevel());
        // A target of 0 or less hides the bar. Otherwise Init receives the target and the bar is
        // shown.
        if (targetBlock > 0)
        {
            progressBlock.gameObject.SetActive(true);
            progressBlock.Init(targetBlock);
        }
        else
        {
            progressBlock.gameObject.SetActive(false);
        }


        var targetHeight = Singleton<LevelManager>.Instance.GetHeightTargetLevel(LevelManager.GetSelectedLevel());

        if (targetHeight > 0)
        {
            progressHeight.gameObject.SetActive(true);
            progressHeight.Init(targetHeight);
        }
        else
        {
            progressHeight.gameObject.SetActive(false);
        }


        base.OpenWindow();
    }


    private void Update()
    {
        if (IsOpen())
        {
            // This runs only while the window is open, and both bars receive values even when they
            // are hidden.
            Singleton<HUDManager>.Instance.inGameWindow.UpdateProgressValue(gamefield.GetCountBlock(), gamefield.GetHeight());
        }
    }


    public void UpdateProgressValue(int blockValue, float heightValue )
    {
        progressBlock.UpdateValue(blockValue);
        progressHeight.UpdateValue(heightValue);
    }


    public override void CloseWindow()
    {
        gamefield.ruletContainer.gameObject.SetActive(false);
        gamefield.blockPreviewContainer.gameObject.SetActive(false);

        base.CloseWindow();
    }

    public void Button_RotateLeft()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        gamefield.RotateFigureLeft();

    }

    public void Button_RotateRight()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        gamefield.RotateFigureRight();
    }

    public void Button_Pause()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        // Pausing happens only from the Play state; in any other state the click just plays the
        // sound.
        if (Singleton<GameplayManager>.Instance.gameState == HudMainMenuState.Play)
        {
            CloseWindow();
            Singleton<GameplayManager>.Instance.PauseGame();
            Singleton<GameplayManager>.Instance.ChangeState(HudMainMenuState.Pause);
        }

    }
}
