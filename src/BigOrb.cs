using UnityEngine;

/// <summary>
/// One of the three orbs the player taps to shoot a small orb of its colour
/// </summary>
public class BigOrb : Orb
{
    public void StartOrb(OrbType _type, int _index)
    {
        StartNormalFX(_type);
    }

    private void OnMouseDown()
    {
        if (GameManager.Instance.playerManager.isPlayerDead)
            return;

        SmallOrb smallOrb = GameManager.Instance.playerManager.GetSmallOrb();
        smallOrb.Shoot(currentOrbType, transform.position, GameManager.Instance.playerManager.hitVelocity);
    }
}
