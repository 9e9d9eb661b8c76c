
public class BuyItemTipUI : UnityEngine.MonoBehaviour {
	public UILabel tipInfo;

	public UISprite itemSprite;

	private const string Name = "BuyItemTipPanel";

	public static BuyItemTipUI instance;

	// Use this for initialization
	void Awake () {
		instance = this;
	}


	public static void Show(int itemid , string tipinfo)
    {
		UIManager.instance.ShowPanel(Name);

        #if UNITY_EDITOR
		if (instance == null) instance = UnityEngine.GameObject.Find(Name).GetComponent<BuyItemTipUI>();
        #endif
		instance.ShowPage(itemid , tipinfo);
	}

	public void ShowPage(int itemid , string tipinfo)
    {
		tipInfo.text = tipinfo;
		itemSprite.spriteName = ItemManager.instance.GetItem(itemid).spriteName;
    }



    public void OnClose()
    {
		UIManager.instance.HidePanel(Name);

        LTUIInterface.instance.GotoMenuScene(OnMenuLoaded);

        UIManager.instance.HidePanel("GameRunPanel");
    }

    private void OnMenuLoaded()
    {
        UnityEngine.Debug.Log("GameOverUI : OnMenuLoaded");
        UIManager.instance.HidePanel("GameOverPanel");
        UnityEngine.GameObject.Find("Start").SendMessage("BackZoomIn");
    }
}
