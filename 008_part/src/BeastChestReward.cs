/*
 * Empty MonoBehaviour with no fields or methods; it adds no behaviour to its GameObject.
 */
using UnityEngine;

public class BeastChestReward : MonoBehaviour
{
}
