/*
 * Loads GiftConfig into a dictionary keyed by itemID and serves lookups by id or by channel tag.
 * LoadConfig passes OnLoadConfig as the load callback, and a callback naming GiftConfig reloads
 * the file. Each row has init called before it is stored, so GiftAttr's split contents are ready
 * when looked up.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 礼包管理
/// </summary>
public class GiftManager : MonoBehaviour
{

    public static GiftManager instance;
    public const string GIFTCONFIGNAME = "GiftConfig";
    public Dictionary<int, GiftAttr> m_DicGiftAttr = new Dictionary<int, GiftAttr>();

    void Awake()
    {
        instance = this;
    }

    public void Initialize()
    {
        LoadConfig();
    }

    //读取礼包配置表
    void LoadConfig()
    {
        List<GiftAttr> temp = new List<GiftAttr>();//创建一个新的物品类list
        // temp is passed by ref, so after the call it holds whatever rows loadConfig filled in.
        FileUtil.loadConfig<List<GiftAttr>>(GIFTCONFIGNAME, ref temp, OnLoadConfig, false);//将GiftConfig中的一行行数据依次赋值给新创建的temp，直到读完文件中所有行
        if (temp != null && temp.Count > 0)
        {
            int len = temp.Count;//读取了多少行数据
            for (int i = 0; i < len; i++)
            {
                temp[i].init();
                // A later row with the same itemID replaces the earlier one. The dictionary is not
                // cleared, so entries from earlier loads stay unless a new row overwrites them.
                if (!m_DicGiftAttr.ContainsKey(temp[i].itemID))//确保一个ID对应一个物品
                {
                    m_DicGiftAttr.Add(temp[i].itemID, new GiftAttr());
                    m_DicGiftAttr[temp[i].itemID] = temp[i];
                }
                else
                {
                    m_DicGiftAttr[temp[i].itemID] = temp[i];
                }
            }
        }
        else
        {
            Debug.LogError("wrong");
        }
    }

    void OnLoadConfig(string _name)
    {
        if (_name.CompareTo(GIFTCONFIGNAME) == 0)
        {
            LoadConfig();
        }
    }

    public GiftAttr GetGiftAttrBuyItemID(int _id)
    {
        if (m_DicGiftAttr.ContainsKey(_id))
        {
            return m_DicGiftAttr[_id];
        }
        else
        {
            // Unknown ids log an error and return null.
            Debug.LogError("wrong");
            return null;
        }
    }
    /// <summary>
    /// 得到对应渠道的GiftAttr
    /// </summary>
    /// <param name="_tag"></param>
    /// <returns></returns>
    public List<GiftAttr> GetGiftAttrByChannelTag(string _tag)
    {
        List<GiftAttr> tp = new List<GiftAttr>();
        foreach (KeyValuePair<int, GiftAttr> item in m_DicGiftAttr)
        {
            // Uses an exact string match; the channelTag field defaults to CM.
            if (item.Value.channelTag == _tag)
            {
                tp.Add(item.Value);
            }
        }
        return tp;
    }

    /// <summary>
    /// Inspector context-menu action that overwrites GiftConfig with a single sample row.
    /// </summary>
    [ContextMenu("创建xml")]
    public void CreateGiftXml()
    {
        List<GiftAttr> gifts = new List<GiftAttr>();
        GiftAttr gf = new GiftAttr();
        gf.itemID = 301;
        gf.unlockPayID = 56;
        gf.packageTag = "Gift_Apple";
        gf.isGiftItemOnce = 0;
        gf.GiftContent = "9_60";
        gf.isBuyOnce = 0;
        gifts.Add(gf);
        FileUtil.writeConfigToFile<List<GiftAttr>>(GIFTCONFIGNAME, gifts, false);
    }
}
