// Stand-in for the particle pack's ExtinguishableFire: Extinguish puts the fire's particle systems out at once.
using UnityEngine;

public class ExtinguishableFire : MonoBehaviour
{
    public ParticleSystem fireParticleSystem;
    public ParticleSystem smokeParticleSystem;

    public void Extinguish()
    {
        if (fireParticleSystem != null) fireParticleSystem.Stop();
        if (smokeParticleSystem != null) smokeParticleSystem.Stop();
    }
}
