/*
 * Spawns the explosion effect, removes that copy after one second, then hides the bomb object.
 */
using UnityEngine;

/// <summary>
/// 能炸伤Boss的炸弹：碰到Boss时爆炸
/// </summary>
public class BossHurtBomb : MonoBehaviour
{
    public GameObject explosion;

    public void Bomb()
    {
        if (explosion != null)
            Destroy(Instantiate(explosion, transform.position, transform.rotation), 1f);
        gameObject.SetActive(false);
    }
}
