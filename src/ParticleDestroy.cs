/*
 * Removes its own game object as soon as the particle system has stopped playing.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleDestroy : MonoBehaviour
{
    void Update()
    {
        if (!particleSystem.isPlaying)
        {
            Destroy(gameObject);
        }
    }
}
