/*
 * ShowCostNum destroys this object ShowTime seconds after the call, so each popup lives for a
 * fixed time.
 */
using UnityEngine;

public class CostCoinNum : MonoBehaviour
{
    /// <summary>
    ///  显示时间
    /// </summary>
    public float ShowTime = 1.5f;

    public TextureLabel CoinNumLabel;

    public void ShowCostNum(int count)
    {
        Destroy(gameObject, ShowTime);
    }
}
