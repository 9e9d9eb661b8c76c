/*
 * Static price table: Initialize loads the rows, clears the dictionary and refills it by PriceId.
 */
using System.Collections.Generic;

/// <summary>
/// 按价格id索引的价格表，从名为Pay_Config_File_Name的配置加载（服务器可以指定另一个）
/// </summary>
public class PayConfigManager
{
    /// <summary>
    /// Public and writable, so setting another name and calling Initialize loads that config
    /// instead.
    /// </summary>
    public static string Pay_Config_File_Name = "PayConfig";

    static Dictionary<int, PayConfigItem> payConfigs = new Dictionary<int, PayConfigItem>();

    public static void Initialize()
    {
        List<PayConfigItem> items = new List<PayConfigItem>();
        FileUtil.loadConfig(Pay_Config_File_Name, ref items, OnCfgUpdateResult);
        payConfigs.Clear();
        foreach (PayConfigItem item in items)
        {
            // With duplicate PriceIds, the later row replaces the earlier one.
            payConfigs[item.PriceId] = item;
        }
    }

    static void OnCfgUpdateResult(string cfgName)
    {
        // Only a notice for the current file name triggers a reload.
        if (cfgName == Pay_Config_File_Name)
        {
            Initialize();
        }
    }

    public static PayConfigItem getPayConfig(int priceId)
    {
        PayConfigItem item;
        // An unknown id leaves item null, so callers get null.
        payConfigs.TryGetValue(priceId, out item);
        return item;
    }
}
