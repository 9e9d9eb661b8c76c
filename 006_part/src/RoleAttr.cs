using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class RoleAttr 
{
    public int roleId = 0;
    /// <summary>
    /// 解锁的购买id
    /// </summary>
    public int unlockPayConfigId = 0;
    /// <summary>
    /// 这个人物可以激活的等级
    /// </summary>
    public string levelInfoIdsStr = "";

    /// <summary>
    /// Init appends to this list, so it must be non-null before Init runs.
    /// </summary>
    public List<int> levelInfoIds;
    /// <summary>
    /// 人物属性一 例子：加成:2000_2_2_none
    /// </summary>
    public string attr1 = "";
    /// <summary>
    /// 人物属性二 例子：加成:2000_2_2_none
    /// </summary>
    public string attr2 = "";
    /// <summary>
    /// 人物属性三 例子：加成:2000_2_2_none
    /// </summary>
    public string attr3 = "";
    /// <summary>
    /// 人物属性四 例子：加成:2000_2_2_none
    /// </summary>
    public string attr4 = "";
    /// <summary>
    /// 人物属性五 例子：加成:2000_2_2_none
    /// </summary>
    public string attr5 = "";
    /// <summary>
    /// 一键升级价格
    /// </summary>
    public int oneKeyUpgradePrice = 0;
    /// <summary>
    /// 技能
    /// </summary>
    public string skill = "";
    /// <summary>
    /// 预设体名字
    /// </summary>
    public string prefabName = "";

    /// <summary>
    /// Fills levelInfoIds from the comma-separated levelInfoIdsStr. "1,2,x" adds 1 and 2 and logs
    /// one error for "x". An empty string adds nothing. Calling Init twice appends the same ids
    /// again.
    /// </summary>
    public void Init(){
        if (!string.IsNullOrEmpty(levelInfoIdsStr))
        {
            string[] strArray = levelInfoIdsStr.Split(',');
            foreach (string s in strArray)
            {
                int id;
                if (int.TryParse(s, out id))
                {
                    levelInfoIds.Add(id);
                }
                else
                {
                    Debug.LogError("解析人物等级信息出错");
                }
            }
        }
    }
}
