/// <summary>
/// 开蛋配置
/// </summary>
[System.Serializable]
public class OpenEggCfg
{
    //单抽,十连抽的价格 itemId_count
    public string eggPrice = "1_20,1_180";
    //奖励 itemId_count_rate，itemId为0表示要抽的碎片
    public string eggItems = "0_1_40,2_500_40,950_1_20";
}
