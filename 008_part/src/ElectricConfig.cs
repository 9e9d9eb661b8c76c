public class DropElectricItemConfig {
    public int itemId;
    public int prablity;
    public int dailyCount;
}

public class ElectricLotteryConfig {
    public int lotteryId;
    public string reward;
    public int probality;
    public int showProablity;
    public string spriteName;
    public string desrection;
}
