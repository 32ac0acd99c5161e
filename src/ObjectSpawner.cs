using System.Collections.Generic;
using UnityEngine;

public class ObjectSpawner : MonoBehaviour
{
    private List<MediumOrb> spawnedTargets = new List<MediumOrb>();

    /// <summary>
    /// Sends the targets of a previous run back to the pool
    /// </summary>
    public void StartGame()
    {
        foreach (MediumOrb target in spawnedTargets)
            target.gameObject.SetActive(false);
        spawnedTargets.Clear();
    }

    public void SpawnTarget(BigOrb _orb, Vector2 _velocity)
    {
        MediumOrb target = GameManager.Instance.playerManager.GetMediumOrb();
        target.Shoot(_orb.currentOrbType, transform.position, _velocity);
        spawnedTargets.Add(target);
    }
}
