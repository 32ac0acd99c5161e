using UnityEngine;

/// <summary>
/// The target; it is back in its pool once inactive
/// </summary>
public class MediumOrb : Orb
{
    [SerializeField]
    private Rigidbody2D rigidBody;

    public void Shoot(OrbType _type, Vector3 _position, Vector2 _velocity)
    {
        StopDieParticle();
        transform.position = _position;
        rigidBody.velocity = _velocity;
        StartNormalFX(_type);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("CameraBorder"))
        {
            AddToPool();
            return;
        }

        SmallOrb smallOrb = collision.gameObject.GetComponent<SmallOrb>();
        if (smallOrb != null && smallOrb.currentOrbType == currentOrbType)
        {
            rigidBody.velocity = Vector2.zero;
            StopNormalFX();
            StartDieParticleFX();
            Invoke("AddToPool", GameManager.Instance.design.syncTimes.smallDieDelayTime);
        }
    }

    private void AddToPool()
    {
        gameObject.SetActive(false);
    }
}
