/*
 * The goals screen shown before a round. In Levels mode it reads the selected level's block and
 * height targets and shows a row for each positive one. Both rows show "∞" when no target is
 * positive or in any other mode. Play closes the window and switches to Play state one frame
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CyneVik.StonePillar;
using CyneVik.UI;

public class TargetWindow : WindowPopup {

    [Header ("Target additional field")]
    public GameObject countBlockTargetObj;
    public Text countBlockTargetText;

    public GameObject heightTargetObj;
    public Text heightTargetText;

    public override void OpenWindow()
    {
        if (Singleton<GameplayManager> .Instance.gameMode == GameMode.Levels)
        {
            var targetBlock = Singleton<LevelManager>.Instance.GetBlockTarget(LevelManager.GetSelectedLevel() );

            var targetHeight = Singleton<LevelManager>.Instance.GetHeightTargetLevel(LevelManager.GetSelectedLevel());

            // Both positive shows both rows with numbers. Block 0 with height 15 shows only the
            // height row, "15", and the reverse shows only the block row.
            if (targetHeight > 0 && targetBlock > 0)
            {

                countBlockTargetObj.SetActive(true);
                countBlockTargetText.text = targetBlock.ToString();

                heightTargetObj.SetActive(true);
                heightTargetText.text = targetHeight.ToString();
            }
            else if (targetHeight > 0)
            {
                countBlockTargetObj.SetActive(false);

                heightTargetObj.SetActive(true);
                heightTargetText.text = targetHeight.ToString();
            }
            else if (targetBlock > 0)
            {
                countBlockTargetObj.SetActive(true);
                countBlockTargetText.text = targetBlock.ToString();

                heightTargetObj.SetActive(false);
            }
            else
            {

                // With no positive target both rows show "∞", the same as the non-Levels branch
                // below.
                countBlockTargetObj.SetActive(true);
                countBlockTargetText.text = "∞";

                heightTargetObj.SetActive(true);
                heightTargetText.text = "∞";
            }
        }
        else
        {

            countBlockTargetObj.SetActive(true);
            countBlockTargetText.text = "∞";

            heightTargetObj.SetActive(true);
            heightTargetText.text = "∞";
        }

        base.OpenWindow();
    }

    public void Button_PlayGame()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        CloseWindow();
        StartCoroutine(InnerStartGame());
    }

    IEnumerator InnerStartGame()
    {
        // The state change waits for the end of the frame, after CloseWindow has set the hide
        // trigger.
        yield return new WaitForEndOfFrame();

        Singleton<GameplayManager>.Instance.ChangeState(HudMainMenuState.Play);
    }


 
}
