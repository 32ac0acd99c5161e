using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The targets of the scene; an inactive one is free to spawn
/// </summary>
public class MediumPool : MonoBehaviour
{
    [SerializeField]
    private List<MediumOrb> orbs;

    public MediumOrb GetOrb()
    {
        MediumOrb orb = orbs.Find(o => !o.gameObject.activeSelf);
        orb.gameObject.SetActive(true);
        return orb;
    }
}
