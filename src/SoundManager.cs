using UnityEngine;

namespace CyneVik.StonePillar;

public class SoundManager : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip menuClickSound;

    /// <summary>
    /// Needs audioSource and menuClickSound; the game scene sets both.
    /// </summary>
    public void PlayMenuClickSound()
    {
        audioSource.PlayOneShot(menuClickSound);
    }
}
