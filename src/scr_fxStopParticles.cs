/*
 * When the effect runs, stops every listed ParticleSystem and skips null entries.
 */
using UnityEngine;

public class scr_fxStopParticles : MonoBehaviour, IButtonEffect
{
    public ParticleSystem[] particles;

    public void Execute()
    {
        for (int i = 0; i < particles.Length; ++i)
        {
            if (particles[i] != null)
            {
                particles[i].Stop();
            }
        }
    }
}
