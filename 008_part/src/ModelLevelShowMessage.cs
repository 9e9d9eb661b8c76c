/*
 * Preview data for one level: id, target points and parsed rewards.
 */
using System.Collections.Generic;

/// <summary>
/// 关卡展示界面的信息
/// </summary>
public class ModelLevelShowMessage
{
    public int levelId;
    public int targetPoint;
    public List<Item> rewards;
}
