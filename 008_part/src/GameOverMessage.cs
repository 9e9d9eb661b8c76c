/*
 * Plain result data; rewards is not created here and starts null.
 */
using System.Collections.Generic;

/// <summary>
/// 关卡结算信息
/// </summary>
public class GameOverMessage
{
    public int levelId;
    public bool isWin;
    public List<Item> rewards;
}
