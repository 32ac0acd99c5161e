using System;
using UnityEngine;

/// <summary>
/// Tuning values of the game.
/// </summary>
[Serializable]
public class Design
{
    public AdsTimers adsTimers = new AdsTimers();
    public SyncTimes syncTimes = new SyncTimes();
    public LearningCurve learningCurve = new LearningCurve();

    [Serializable]
    public class AdsTimers
    {
        /// <summary>
        /// Seconds before a rewarded video with no fill is requested again
        /// </summary>
        public float requestTime = 10;
    }

    [Serializable]
    public class SyncTimes
    {
        public float smallDieDelayTime = 0.5f;
        public float startGameDelayTime = 1;
    }

    [Serializable]
    public class LearningCurve
    {
        /// <summary>
        /// Seconds from the start of a game until the hardest values are reached
        /// </summary>
        public float learnTime = 60;
        public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
        public Vector2 maxVelocity = new Vector2(0, -6);
        public float minSpawnTime = 0.6f;
    }
}
