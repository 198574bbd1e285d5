using System.Linq;
using UnityEngine;

namespace CyneVik.StonePillar;

public static class Extensions
{
    /// <summary>
    /// Cuts the array into pages of pageSize; the last page holds the rest.
    /// </summary>
    public static T[][] Split<T>(this T[] array, int pageSize)
    {
        return array.Chunk(pageSize).ToArray();
    }

    /// <summary>
    /// Destroys every child of the transform.
    /// </summary>
    public static void ClearTransform(this Transform transform)
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
            Object.Destroy(transform.GetChild(i).gameObject);
    }
}
