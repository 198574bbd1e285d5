using UnityEngine;
using UnityEngine.UI;

namespace CyneVik.StonePillar;

/// <summary>
/// A level in the list: its number, and its lock or its stars. Only an open level can be chosen.
/// </summary>
public class LevelItemPrefab : MonoBehaviour
{
    public Text levelNumberText;
    public GameObject lockObj;
    public GameObject[] stars;

    int indexLevel;
    int status;

    public void UpdateLevelInfo(int indexLevel, int status)
    {
        this.indexLevel = indexLevel;
        this.status = status;

        // The stored index is zero-based, so index 0 is shown as level 1.
        levelNumberText.text = (indexLevel + 1).ToString();
        lockObj.SetActive(status == LevelManager.LOCKED);
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < status);
        }
    }

    public void Button_SelectLevel()
    {
        if (status != LevelManager.LOCKED)
            Singleton<HUDManager>.Instance.selectLevelsWindow.Botton_LevelsCallback(indexLevel);
    }
}
