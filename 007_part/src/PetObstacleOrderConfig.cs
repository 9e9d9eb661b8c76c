/*
 * Serializable band of health fractions, from 0 to 1 by default, paired with an arrayConfigId.
 */
using UnityEngine;

[System.Serializable]
public class PetObstacleOrderConfig
{
    public float maxHealthPercent = 1;

    public float minHealthPercent = 0;

    public int arrayConfigId = 1;
}
