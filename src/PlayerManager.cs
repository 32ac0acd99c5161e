using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public bool isPlayerDead { get; private set; }

    [SerializeField]
    private GameObject borders;
    
    [SerializeField]
    private GameObject dieEffect;

    [SerializeField]
    private GameObject bigOrbsContainer;

    [SerializeField]
    private Vector2 inGameOrbsPos;

    [SerializeField]
    private List<OrbType> colorList;

    /// <summary>
    /// Container that holds all the main orbs for every instance
    /// </summary>
    [SerializeField]
    private List<BigOrb> orbs; 

    /// <summary>
    /// Object that holds the pool for every small instance of the orbs
    /// </summary>
    [SerializeField]
    private Pool orbsPool;

    /// <summary>
    /// Container holding every active player instance porjectiles
    /// </summary>
    [SerializeField]
    private Transform smallOrbsContainer;

    [SerializeField]
    private MediumPool mediumOrbsPool;

    [SerializeField]
    private Transform mediumOrbsContainer;
    
    [SerializeField]
    private ObjectSpawner spawner;

    /// <summary>
    /// Spawn the target every "" seconds
    /// </summary>
    [SerializeField]
    private float spawnTime;

    public int score { get; private set; }
    Vector2 currentVelocity;
    float currentSpawnTime;
    float gameStartTime;
    bool isLearping;

    [SerializeField]
    private Vector2 normalVelocity;

    [SerializeField]
    private Vector3 startPosition;

    public Vector3 hitVelocity;

    private void Start()
    {
        // Starts as dead so SmallOrb hits are ignored and InGameSpawn does not loop until
        // StartGame runs.
        isPlayerDead = true;
        GameManager.Instance.eventManager.onPlayerDie += OnPlayerDie;
        GameManager.Instance.eventManager.onPlayerScore += OnPlayerScore;
        // Listeners are registered before the announcement, so a die or score raised in response
        // is already handled.
        GameManager.Instance.eventManager.onPlayerManagerCreated(this);

        
        score = GameManager.Instance.userData.Score;
        EnterInIdleState();
    }

    private void Update()
    {
        if(isLearping)
            IncreaseDifficulty();
    }

    /// <summary>
    /// Handles the dificulty increase from the design learning curve
    /// </summary>
    private void IncreaseDifficulty()
    {
        float curveTime = GameManager.Instance.design.learningCurve.learnTime;
        float currentTime = Time.time - gameStartTime;
        // Fraction of the learning time elapsed, e.g. 15 seconds into a 60 second curve gives
        // 0.25; the curve is sampled at that point.
        float currentCurveTime = currentTime / curveTime;
        AnimationCurve difficultyCurve = GameManager.Instance.design.learningCurve.curve;

        currentVelocity = Vector2.Lerp(normalVelocity, GameManager.Instance.design.learningCurve.maxVelocity, difficultyCurve.Evaluate(currentCurveTime));
        currentSpawnTime = Mathf.Lerp(spawnTime, GameManager.Instance.design.learningCurve.minSpawnTime, difficultyCurve.Evaluate(currentCurveTime));

        // Past 1 the values are left at the last sampled point and Update stops recalculating.
        if (currentCurveTime >= 1)
            isLearping = false;
    }

    #region GAME_INPUTS

    /// <summary>
    /// This are ided when they are colliding with the target and we have color no match
    /// Called event on player manager
    /// It will deactivate the main sprite and stop the states courutine
    /// </summary>
    private void OnPlayerDie()
    {
        GameManager.Instance.audioManager.PlayDieSound();
        isLearping = false;
        bigOrbsContainer.SetActive(false);
        dieEffect.SetActive(true);
        isPlayerDead = true;
        // Stopped by name because it was started by name; the isPlayerDead flag also ends the loop
        // at its next wake.
        StopCoroutine("InGameSpawn");
    }

    public void OnSessionStop()
    {
        GameManager.Instance.userData.Score = score;
        // The leaderboard is only posted to when the stored best is beaten.
        if (GameManager.Instance.userData.BestScore < score)
        {
            GameManager.Instance.userData.BestScore = score;
            GameManager.Instance.socialManager.PostToLeaderboard(score);
        }

        EnterInIdleState();
    }

    public void OnContinueSession()
    {
        dieEffect.SetActive(false);
        bigOrbsContainer.SetActive(true);
        StartGame();
    }

    /// <summary>
    /// This is called when the player has a color match
    /// </summary>
    private void OnPlayerScore()
    {
        Debug.Log("PlayerScored");
        score++;
    }
    #endregion

    #region STATE_ENTER

    /// <summary>
    /// Started when the game is transitioning to idle state
    /// </summary>
    public void EnterInIdleState()
    {
        borders.SetActive(false);
        bigOrbsContainer.SetActive(false);
        dieEffect.SetActive(false);
        // Score is cleared here, so the value loaded from userData in Start is replaced right
        // after.
        score = 0;
        ShuffleColors();
        bigOrbsContainer.transform.position = Vector2.zero;
        bigOrbsContainer.SetActive(true);
    }

    /// <summary>
    /// Called when transitioning from idle to InGame state
    /// </summary>
    public void EnterInGameState()
    {
        GameManager.Instance.eventManager.onGameStarted();
        borders.SetActive(true);
        bigOrbsContainer.SetActive(false);
        bigOrbsContainer.transform.position = inGameOrbsPos;
        bigOrbsContainer.SetActive(true);
        // Spawning begins only after the delay, leaving time for the orbs to move into their
        // in-game position.
        Invoke("StartGame", GameManager.Instance.design.syncTimes.startGameDelayTime);
    }

    private void StartGame()
    {
        isPlayerDead = false;
        isLearping = true;
        gameStartTime = Time.time;
        // Difficulty resets on every start, including a continue, because gameStartTime is also
        // reset.
        currentSpawnTime = spawnTime;
        currentVelocity = normalVelocity;
        spawner.StartGame();
        StartCoroutine("InGameSpawn");
    }


    /// <summary>
    /// If coroutine is stopped then the targets will no longer spawn and the game will be stoped
    /// </summary>
    private IEnumerator InGameSpawn()
    {
        while(!isPlayerDead)
        {
            SpawnTarget();
            // The wait uses the spawn time read at each pass, so a harder curve shortens the next
            // gap.
            yield return new WaitForSeconds(currentSpawnTime);
        }
    }
    #endregion

    #region PROJECTILES

    private void SpawnTarget()
    {
        BigOrb randomOrb = orbs[Random.Range(0, orbs.Count)];
        spawner.SpawnTarget(randomOrb, currentVelocity);
    }

    /// <summary>
    /// Calls the projectile pool for shooting the projectiles
    /// </summary>
    public SmallOrb GetSmallOrb()
    {
        var newOrb = orbsPool.GetOrb();
        newOrb.transform.SetParent(smallOrbsContainer);

        return newOrb;
    }

    public MediumOrb GetMediumOrb()
    {
        var newOrb = mediumOrbsPool.GetOrb();
        newOrb.transform.SetParent(mediumOrbsContainer);

        return newOrb;
    }

    public void ShuffleColors()
    {
        List<OrbType> orbsColorList = new List<OrbType>();

        for(int i = 0; i < colorList.Count; i++)
            orbsColorList.Add(colorList[i]);


        for (int i = orbsColorList.Count - 1; i > 0; i--)
        {
            int rng = Random.Range(0, i + 1);
            OrbType value = orbsColorList[i];
            orbsColorList[i] = orbsColorList[rng];
            orbsColorList[rng] = value;
        }
        ArrangeBigOrbs(orbsColorList);
    }

    private void ArrangeBigOrbs(List<OrbType> _orderList)
    {
        // _orderList must hold at least as many colours as there are orbs, or the index throws.
        for (int i = 0; i < orbs.Count; i++)
            orbs[i].StartOrb(_orderList[i], i);
    }
    #endregion
}
