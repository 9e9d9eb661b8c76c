using System.Collections.Generic;

// The lucky wheel: its rewards come from the server's LotteryServerConfig; without one it can't start.
public class LotteryModuleManager
{
    static LotteryModuleManager _instance;

    public static LotteryModuleManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LotteryModuleManager();
            }
            return _instance;
        }
    }

    LotteryServerConfig config;

    public LotteryServerConfig Config
    {
        get { return config; }
    }

    LotteryModuleManager()
    {
        FileUtil.loadConfig("LotteryServerConfig", ref config, null);
    }

    public bool CanStart()
    {
        return config != null && config.rewards != null && config.rewards.Count > 0;
    }

    public void Show()
    {
        if (CanStart())
        {
            UIManager.instance.ShowPanel(LotteryModuleUI.Name, UIManager.instance.GetTopPanelZ() + 100);
        }
        else
        {
            // No wheel from the server: the game's own lottery wheel, with the rewards of its lottery config.
            UIManager.instance.ShowPanel(PanelNames.LotteryPanel, UIManager.instance.GetTopPanelZ() + 100);
        }
    }
}
