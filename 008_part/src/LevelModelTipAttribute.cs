using UnityEngine;

/// <summary>
/// Plain data holder for a level's chest tip. No field is checked or defaulted here.
/// </summary>
public class LevelModelTipAttribute
{
    public int m_LevelId;				//关卡ID
    public int IsRandom;				//是否随机的
    public int m_SuccessTipModel;		//宝箱胜利模型
    public int m_FailTipModel;			//宝箱失败的模型
    public int m_PetId;					//松鼠ID
    public int m_RoleId;				//人物ID
    public string m_SuccessTipInfo;		//胜利提示文本
    public string m_FailTipInfo;		//失败提示文本
    public int m_ItemId;				//道具ID
    public float m_sendRoleRate;    //使用人物/道具的概率
}
