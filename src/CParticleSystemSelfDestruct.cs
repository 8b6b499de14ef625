/*
 * Destroys its GameObject once the required particle system stops being alive, checked every
 * frame.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CParticleSystemSelfDestruct : MonoBehaviour
{
    void LateUpdate()
    {
        if (this.particleSystem.IsAlive() == false)
        {
            Destroy(gameObject);
        }
    }
}
