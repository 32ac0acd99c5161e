/*
 * Base for orbs that show one of three coloured particle effects. It also has a matching death
 * effect per colour. StartNormalFX records the colour in currentOrbType and enables only that
 * colour's effect, turning the other two off. The death effect and StopFXById both read
 * currentOrbType. So they act on the colour set by the most recent StartNormalFX, and before any
 * call they act on the enum's default value.
 */
using UnityEngine;

public class Orb : MonoBehaviour
{
    /// <summary>
    /// SmallOrb compares this between orbs to decide between a score and a death.
    /// </summary>
    public OrbType currentOrbType { get; private set; }
    
    [SerializeField]
    protected OrbFX blueFX;
    [SerializeField]
    protected OrbFX purpleFX;
    [SerializeField]
    protected OrbFX yellowFX;

    [SerializeField]
    protected OrbFX dieBlueFX;
    [SerializeField]
    protected OrbFX diePurpleFX;
    [SerializeField]
    protected OrbFX dieYellowFX;

    /// <summary>
    /// The type is stored even for a value outside the three cases, in which case no effect
    /// changes.
    /// </summary>
    public void StartNormalFX(OrbType _fxType)
    {
        currentOrbType = _fxType;
        switch (_fxType)
        {

            case OrbType.Blue:
                StartBlueFX();
                break;

            case OrbType.Purple:
                StartPurpleFX();
                break;

            case OrbType.Yellow:
                StartYellowFX();
                break;

        }
    }

    /// <summary>
    /// _id indexes the particle list of the current colour's OrbFX and must lie within it.
    /// </summary>
    protected void StopFXById(int _id)
    {
        switch (currentOrbType)
        {
            case OrbType.Blue:
                blueFX.StopById(_id);
                
                break;

            case OrbType.Purple:
                purpleFX.StopById(_id);
                
                break;

            case OrbType.Yellow:
                yellowFX.StopById(_id);

                break;
        }
    }

    /// <summary>
    /// Stops all three normal effects whatever the current type.
    /// </summary>
    public void StopNormalFX()
    {
        blueFX.StopFX();
        blueFX.gameObject.SetActive(false);

        purpleFX.StopFX();
        purpleFX.gameObject.SetActive(false);

        yellowFX.StopFX();
        yellowFX.gameObject.SetActive(false);
    }

    /// <summary>
    /// The chosen object is activated before StartFX so its particles play in an active hierarchy.
    /// The other two colours are then stopped and hidden, leaving exactly one visible.
    /// </summary>
    protected void StartBlueFX()
    {
        blueFX.gameObject.SetActive(true);
        blueFX.StartFX();

        purpleFX.StopFX();
        purpleFX.gameObject.SetActive(false);

        yellowFX.StopFX();
        yellowFX.gameObject.SetActive(false);

    }

    protected void StartPurpleFX()
    {
        purpleFX.gameObject.SetActive(true);
        purpleFX.StartFX();

        blueFX.StopFX();
        blueFX.gameObject.SetActive(false);

        yellowFX.StopFX();
        yellowFX.gameObject.SetActive(false);
    }

    protected void StartYellowFX()
    {
        yellowFX.gameObject.SetActive(true);
        yellowFX.StartFX();

        blueFX.StopFX();
        blueFX.gameObject.SetActive(false);

        purpleFX.StopFX();
        purpleFX.gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns off every death effect whatever the current type.
    /// </summary>
    public void StopDieParticle()
    {
        dieBlueFX.StopFX();
        dieBlueFX.gameObject.SetActive(false);

        diePurpleFX.StopFX();
        diePurpleFX.gameObject.SetActive(false);

        dieYellowFX.StopFX();
        dieYellowFX.gameObject.SetActive(false);
    }

    /// <summary>
    /// Uses the colour from the last StartNormalFX, so the burst matches the orb that was showing.
    /// </summary>
    public void StartDieParticleFX()
    {
        switch (currentOrbType)
        {
            case OrbType.Blue:
                StartDieBlueFX();
                break;

            case OrbType.Purple:
                StartDiePurpleFX();
                break;

            case OrbType.Yellow:
                StartDieYellowFX();
                break;
        }
    }

    /// <summary>
    /// Mirrors StartBlueFX for the death effects: one colour on, the other two off.
    /// </summary>
    protected void StartDieBlueFX()
    {
        dieBlueFX.gameObject.SetActive(true);
        dieBlueFX.StartFX();

        diePurpleFX.StopFX();
        diePurpleFX.gameObject.SetActive(false);

        dieYellowFX.StopFX();
        dieYellowFX.gameObject.SetActive(false);

    }

    protected void StartDiePurpleFX()
    {
        diePurpleFX.gameObject.SetActive(true);
        diePurpleFX.StartFX();

        dieBlueFX.StopFX();
        dieBlueFX.gameObject.SetActive(false);

        dieYellowFX.StopFX();
        dieYellowFX.gameObject.SetActive(false);
    }

    protected void StartDieYellowFX()
    {
        dieYellowFX.gameObject.SetActive(true);
        dieYellowFX.StartFX();

        dieBlueFX.StopFX();
        dieBlueFX.gameObject.SetActive(false);

        diePurpleFX.StopFX();
        diePurpleFX.gameObject.SetActive(false);
    }
}
