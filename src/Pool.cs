using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The small orbs of the scene; an inactive one is free to shoot
/// </summary>
public class Pool : MonoBehaviour
{
    [SerializeField]
    private List<SmallOrb> orbs;

    private void Start()
    {
        GameManager.Instance.eventManager.onAddSmallOrbToPool += AddToPool;
    }

    public SmallOrb GetOrb()
    {
        SmallOrb orb = orbs.Find(o => !o.gameObject.activeSelf);
        orb.gameObject.SetActive(true);
        return orb;
    }

    private void AddToPool(SmallOrb _orb)
    {
        _orb.gameObject.SetActive(false);
    }
}
