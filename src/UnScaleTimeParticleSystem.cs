/*
 * Advances the particle system by unscaled time while the game's time scale is near zero, so
 * explosions keep animating during a pause.
 */
using UnityEngine;

public class UnScaleTimeParticleSystem : MonoBehaviour
{
    private ParticleSystem explosion;
 
    void Start()
    {
        explosion = GetComponent<ParticleSystem>();
    }
 
    void Update()
    {
        if (Time.timeScale < 0.01f)
        {
            // The arguments advance child systems too and continue from the current state instead
            // of restarting.
            explosion.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }
}
