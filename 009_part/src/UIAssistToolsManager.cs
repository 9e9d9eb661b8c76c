/// <summary>
/// Lazily created singleton holding the UIAssistToolsInterface that PayTools calls after upgrades;
/// SetUIInterface must run first, or those calls dereference a null atmUIInf.
/// </summary>
public class UIAssistToolsManager
{
    private static UIAssistToolsManager instance;

    public UIAssistToolsInterface atmUIInf;

    public static UIAssistToolsManager Instance
    {
        get
        {
            if (instance == null)
                instance = new UIAssistToolsManager();
            return instance;
        }
    }

    public void SetUIInterface(UIAssistToolsInterface inf)
    {
        atmUIInf = inf;
    }

}
