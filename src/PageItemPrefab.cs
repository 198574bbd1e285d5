using UnityEngine;

namespace CyneVik.StonePillar;

/// <summary>
/// A page of the level list; its level items sit in levelContainer.
/// </summary>
public class PageItemPrefab : MonoBehaviour
{
    public Transform levelContainer;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
