/*
 * Serializable save record for one level. A new record starts locked, with zero stars and a zero
 * fastest time.
 */
using UnityEngine;
using System;

[Serializable]
public class Level
{
    public int levelNumber;
    public int tempScore;
    public int collectedStars;
    public float fastestTime;
    public bool isLocked;

    public Level()
    {
        levelNumber = 0;
        collectedStars = 0;
        fastestTime = 0f;
        isLocked = true;
    }
}
