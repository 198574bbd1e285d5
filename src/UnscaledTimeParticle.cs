/*
 * Keeps particles moving while time is nearly stopped. When timeScale is below 0.01, each frame
 * advances the system by unscaled delta, including children, without restarting it. At normal
 * speeds it does nothing.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class UnscaledTimeParticle : MonoBehaviour
{

    ParticleSystem particleSystem;

    void Awake()
    {
        particleSystem = GetComponent<ParticleSystem>();
    }


    void Update()
    {
        if(Time.timeScale < 0.01f)
        {
            particleSystem.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }
}
