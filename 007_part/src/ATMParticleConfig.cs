/*
 * Serializable settings for one timed particle spawn and its anchor.
 */
using UnityEngine;

[System.Serializable]
public class ATMParticleConfig
{
    public GameObject effect_p;
    public Transform parent_t;
    public float time;
    public bool isFollow;
}
