/*
 * One entry of the MonsterModelConfig list; MonsterTypeManager picks entries by list position, not
 * by Type.
 */
using UnityEngine;

/// <summary>
/// 配置文件 客户端需要配置的 num 1 就是1元
/// </summary>
public class MonsterModelConfig
{
    public int Type;
    public string RuleIntroduction;
    public string SliderSprite;
    public string CardSprite;
    public string Card1;
    public string Card2;
    public string Card5;
    public string Card10;
}
