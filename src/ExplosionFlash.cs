/*
 * Singleton that plays its assigned Animation when Flash is called.
 */
using UnityEngine;

public class ExplosionFlash : SingletonBehaviour<ExplosionFlash>
{
    public Animation m_animation;

    public void Flash()
    {
        m_animation.Play();
    }
}
