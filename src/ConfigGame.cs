/*
 * At startup it applies the inspector frame-rate cap and keeps the screen awake. It then starts
 * Play Games auth, and both callbacks load scene index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CyneVik.Utils;

public class ConfigGame : MonoBehaviour
{
   
    public int targetFrameRate = 30;

    void Awake()
    {
        Application.targetFrameRate = targetFrameRate;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        GpGames.Auth(() => {
            SceneManager.LoadScene(1);
            }, () => {
            SceneManager.LoadScene(1);
        });


    }
}
