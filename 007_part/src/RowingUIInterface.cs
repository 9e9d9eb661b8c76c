using UnityEngine;

/// <summary>
/// Implementers must supply both PayBuyStoreGoods overloads: one by ordinal id and one by Item.
/// </summary>
public interface RowingUIInterface
{
    /// <summary>
    /// 获取主相机
    /// </summary>
    /// <returns></returns>
    Camera GetMainCamera();

    /// <summary>
    /// 购买商店物品，根据ID，物品的次序的ID
    /// </summary>
    /// <param name="goodsId">物品的顺序ID</param>
    void PayBuyStoreGoods(int goodsId);

    /// <summary>
    /// 定义暴露给Unity的手机渠道购买物品接口
    /// </summary>
    void PayBuyStoreGoods(Item goodsId);

}
