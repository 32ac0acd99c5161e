/*
 * Projectile orb that flies at a set velocity and resolves hits. Reaching the camera border
 * returns it to the pool at once. Hitting a target while the player is alive ends in a score when
 * colours match and a death otherwise.
 */
using UnityEngine;

public class SmallOrb : Orb
{
    [SerializeField]
    private Rigidbody2D rigidBody;

    public void Shoot(OrbType _type, Vector3 _position, Vector2 _velocity)
    {
        transform.position = _position;
        rigidBody.velocity = _velocity;
        StartNormalFX(_type);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("CameraBorder"))
        {
            GameManager.Instance.eventManager.onAddSmallOrbToPool(this);
        }
        else if (collision.CompareTag("Target") && !GameManager.Instance.playerManager.isPlayerDead)
        {
            // Stops particle 1 of the current effect and halts the orb. Pooling is delayed by
            // smallDieDelayTime so the remaining effect can finish.
            StopFXById(1);
            rigidBody.velocity = Vector2.zero;
            Invoke("AddToPool", GameManager.Instance.design.syncTimes.smallDieDelayTime);

            // A collider tagged Target must carry a MediumOrb, or hitOrb is null.
            MediumOrb hitOrb = collision.gameObject.GetComponent<MediumOrb>();
            if (hitOrb.currentOrbType == currentOrbType)
                GameManager.Instance.eventManager.onPlayerScore();
            else
                GameManager.Instance.eventManager.onPlayerDie();
        }
    }

    private void AddToPool()
    {
        GameManager.Instance.eventManager.onAddSmallOrbToPool(this);
    }
}
