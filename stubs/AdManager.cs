// Stand-in for the ad service: no ad is shown, and the app quits as it would after one.
using System;
using UnityEngine;

namespace CyneVik.Ads;

public class AdManager
{
    public static AdManager Instance { get; } = new AdManager();

    public void ShowBeforeExit()
    {
        Console.WriteLine("Ads: no ad shown before exit");
        Application.Quit();
    }
}
