// Stand-in for the store's rating page: it only writes that the page was asked for.
using System;
using UnityEngine;

namespace CyneVik.Utils;

public class RateUsManager : MonoBehaviour
{
    public void RateUsAction() => Console.WriteLine("Store: the rating page was asked for");
}
