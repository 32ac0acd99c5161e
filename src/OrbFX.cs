/*
 * Groups particle systems so an orb colour's effect starts or stops as one unit.
 */
using System.Collections.Generic;
using UnityEngine;

public class OrbFX : MonoBehaviour
{
    [SerializeField]
    private List<ParticleSystem> fxParticles;

    public void StartFX()
    {
        for (int i = 0; i < fxParticles.Count; i++)
        {
            fxParticles[i].gameObject.SetActive(true);
            fxParticles[i].Play();
        }
    }

    public void StopFX()
    {
        for (int i = 0; i < fxParticles.Count; i++)
        {
            fxParticles[i].gameObject.SetActive(false);
            fxParticles[i].Stop();
        }
    }

    /// <summary>
    /// Stops a single system. _id must be a valid index into fxParticles or the list access throws.
    /// </summary>
    public void StopById(int _id)
    {
        fxParticles[_id].Stop();
        fxParticles[_id].gameObject.SetActive(false);
    }
}
