/*
 * Lazily created singleton that decides which wheel panel opens. The constructor runs on first
 * access to Instance and fills config once through FileUtil.loadConfig, with no update callback.
 * CanStart then chooses between the server-configured panel and the game's own LotteryPanel.
 */
using System.Collections.Generic;

/// <summary>
/// 幸运转盘：奖励来自服务器的LotteryServerConfig；没有它就不能开始
/// </summary>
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
        // True only when the config exists and its rewards list exists with at least one entry.
        return config != null && config.rewards != null && config.rewards.Count > 0;
    }

    public void Show()
    {
        if (CanStart())
        {
            // Top panel Z plus 100 places the wheel above the panel currently on top.
            UIManager.instance.ShowPanel(LotteryModuleUI.Name, UIManager.instance.GetTopPanelZ() + 100);
        }
        else
        {
            // 服务器没有转盘：用游戏自己的抽奖转盘，奖励来自它的抽奖配置
            UIManager.instance.ShowPanel(PanelNames.LotteryPanel, UIManager.instance.GetTopPanelZ() + 100);
        }
    }
}
