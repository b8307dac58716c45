/*
 * Singleton that plays the rocket's construction particle effect on request.
 */
using UnityEngine;

public class RocketEffects : SingletonBehaviour<RocketEffects>
{
    public ParticleSystem m_constructParticle;

    public void PlayConstructParticle()
    {
        m_constructParticle.Play();
    }
}
