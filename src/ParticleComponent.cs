using UnityEngine;

// The card's passive effect: clears and replays the ParticleSystems under it.
public class ParticleComponent : ParticleSystems
{
    public void Init()
    {
        clear();
    }

    public void clear()
    {
        foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
            ps.Clear();
    }

    public void play()
    {
        foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
            ps.Play();
    }
}
