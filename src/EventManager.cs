using System;

/// <summary>
/// Game events; callers invoke the fields directly, so each needs a listener before it is raised.
/// </summary>
public class EventManager
{
    public Action onGameStarted;
    public Action onGameEnded;
    public Action onPlayerScore;
    public Action onPlayerDie;
    public Action<SmallOrb> onAddSmallOrbToPool;
    public Action<PlayerManager> onPlayerManagerCreated;
}
