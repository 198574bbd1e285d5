using UnityEngine;
using UnityEngine.UI;

namespace CyneVik.UI;

/// <summary>
/// A progress bar of the HUD: the value against its target, as "value/target".
/// </summary>
public class ItemCounterProgress : MonoBehaviour
{
    public Text progressText;

    float target;

    public void Init(float target)
    {
        this.target = target;
        UpdateValue(0f);
    }

    public void UpdateValue(float value)
    {
        progressText.text = value.ToString("0.##") + "/" + target;
    }
}
