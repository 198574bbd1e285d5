/*
 * Scales the UI drag threshold by screen density relative to 160 dpi, so 10 px at 480 dpi becomes
 * 30. Mathf.Max keeps the old value when dpi is low or 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragThresholdUtil : MonoBehaviour
{
    void Start()
    {
        int pixelDragThreshold = EventSystem.current.pixelDragThreshold;
        EventSystem.current.pixelDragThreshold = Mathf.Max(pixelDragThreshold, (int)(pixelDragThreshold *  Screen.dpi / 160f ));
    }
}
