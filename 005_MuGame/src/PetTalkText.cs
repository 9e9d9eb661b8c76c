/*
 * Plain data holder with one array of talk lines per situation, filled by deserialization.
 */
using System;

/// <summary>
/// 宠物说话的文本, 读自 Resources/data/petTalk
/// </summary>
[Serializable]
public class PetTalkText
{
    public string[] idle2;
    public string[] hungry2;
    public string[] tap2;
    public string[] feed2;
    public string[] getOnBoat;
    public string[] getOutBoat;
    public string[] levelup;
}
