/*
 * Plain data for one promoted game; clickEvt takes an int and is null unless assigned.
 */
using System;

/// <summary>
/// 推广列表给出的一个推广游戏（PromotionManager.LoadDataCallback）
/// </summary>
public class GameShowData
{
    public int id;
    public string title;
    public string description;
    public string downloadUrl;
    public string icon;
    public string img;
    public string banner;
    public Action<int> clickEvt;
}
