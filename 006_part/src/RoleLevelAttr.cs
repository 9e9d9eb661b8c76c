using UnityEngine;
using System;

[Serializable]
public class RoleLevelAttr {

    /// <summary>
    /// 等级
    /// </summary>
    public int id = -1;
    /// <summary>
    /// 金币加成
    /// </summary>
    public float addCoinRate = 0;
    /// <summary>
    /// 分数加成
    /// </summary>
    public float addScoreRate = 0;
    /// <summary>
    /// 道具效果加成
    /// </summary>
    public float addPropRate = 0;
    /// <summary>
    /// 道具掉落概率增加
    /// </summary>
    public float propDropAddRate = 0;
    /// <summary>
    /// 升级价格
    /// </summary>
    public int upgradePayConfigId = 0;

    /// <summary>
    /// Empty: calling it changes no field.
    /// </summary>
    public void Init(){
        
    }
}
