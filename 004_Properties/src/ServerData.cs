/*
 * Holds static server-supplied configuration: treasure-box tables, lottery weights and game
 * settings, plus a string map of dynamic parameters. The three Get*Param helpers read that map
 * with a fallback, so missing or malformed entries return the caller's default instead of
 * throwing.
 */
using System.Collections.Generic;

public class ServerData
{
    public static Item[] TresureBoxItemTable;//物品
    public static int[][] TresureBoxDropTable1;
    public static int[][] TresureBoxDropTable2;
    public static int[][] TresureBoxDropTable3;
    public static int[] TresureBoxNumTable;


    public static float[] lotteryProperties; //权重

    public static int xmlConfigVerCode; // load初始化xml 调用

    /// <summary>
    /// Shared by all Get*Param helpers; they only read it, so it must be filled before they are
    /// called.
    /// </summary>
    public static Dictionary<string, string> Dynamicparams = new Dictionary<string, string>();

    public static bool isPaymentConfirm; // 是否需要显示支付弹窗

    public static int showResurrectGiftType; // 是否立即显示复活礼包界面，false的时候是概率，true的时候是百分之百
    public static int showResurrectGiftRate;
    public static int dropPetDistance;//掉落宠物碎片的距离

    public static bool isShowResurrectCloseBtn; //是否展示复活界面的关闭按钮

    public static int dropCardDistanceMin;
    public static int dropCardDistanceMax;
    public static int randomCardNum;

    public static List<string> initAddPages;// 游戏内页
    public static List<int> autoPayPropLevelIds;//可以自动付费的升级物品关卡Id列表，前端TestGUI测试接口


    /// <summary>
    /// A missing key gives an empty string, which fails to parse and returns defaultVal. Parsed
    /// values map by sign: "3" gives true, "0" or "-1" give false, and "yes" returns defaultVal.
    /// </summary>
    public static bool GetBoolParam(string key, bool defaultVal)
    {
        string valueStr = "";
        if (Dynamicparams.ContainsKey(key))
        {
            valueStr = Dynamicparams[key];
        }

        int val = -1;
        if (int.TryParse(valueStr, out val))
        {
            defaultVal = val > 0;
        }
        return defaultVal;
    }

    /// <summary>
    /// Returns the parsed value when the stored string is a valid integer; a missing key or text
    /// like "1.5" returns the default.
    /// </summary>
    public static int GetIntParam(string key, int deaultVal = 0)
    {
        string valueStr = "";
        if (Dynamicparams.ContainsKey(key))
        {
            valueStr = Dynamicparams[key];
        }

        int val = -1;
        if (int.TryParse(valueStr, out val))
        {
            deaultVal = val;
        }
        return deaultVal;
    }

    /// <summary>
    /// A present key returns its stored string as is, even when empty; only a missing key returns
    /// defaultVal.
    /// </summary>
    public static string GetStringParam(string key, string defaultVal = "")
    {
        string valueStr = defaultVal;
        if (Dynamicparams.ContainsKey(key))
        {
            valueStr = Dynamicparams[key];
        }

        return valueStr;
    }


}
