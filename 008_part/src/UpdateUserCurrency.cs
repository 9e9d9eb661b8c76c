/*
 * Shows the player's coin and diamond counts from ItemManager, refreshing both labels every frame
 * in Update; UpdateUserCurrencyLabel does the same refresh on demand.
 */
using UnityEngine;

/// <summary>
/// 玩家货币控制
/// </summary>
public class UpdateUserCurrency : MonoBehaviour
{
    public UILabel labelCoin;
    public UILabel labelDiamond;
    /// <summary>
    /// 刷新文本
    /// </summary>
    public void UpdateUserCurrencyLabel()
    {
        labelCoin.text = ItemManager.instance.GetItem(ItemID.COIN).Count.ToString();
        labelDiamond.text = ItemManager.instance.GetItem(ItemID.DIAMOND).Count.ToString();
    }
    public void Update()
    {
        labelCoin.text = ItemManager.instance.GetItem(ItemID.COIN).Count.ToString();
        labelDiamond.text = ItemManager.instance.GetItem(ItemID.DIAMOND).Count.ToString();
    }
}
