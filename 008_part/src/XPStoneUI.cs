/*
 * Shows the stock of item 950 and the current role's experience bar, in a buy mode or a use mode
 * chosen by Show. Using a stone spends ItemID.XP, adds 400 experience and sets sliderValue. Update
 * eases the bar toward that value, and a target of exactly 1 marks a level-up, after which the bar
 * restarts from 0. An item-count listener updates the count or, when the stock runs out, swaps
 * this panel for the buy panel.
 */
using UnityEngine;

public class XPStoneUI : MonoBehaviour
{
    public const string Name = "XPStonePanel";

    public static XPStoneUI instance;

    public UILabel contenLabel;

    public UILabel xpCountLabel;

    public GameObject buyLabel;

    public GameObject buyBtn;

    public GameObject useBtn;

    public UILabel nameLabel;

    public UILabel levelLabel;

    public UISlider levelSlider;

    public GameObject levelObj;

    private bool isBuy;

    private float sliderValue;

    private bool isSliderChange = false;

    /// <summary>
    /// Role level at open time or at the last detected level-up; ShowSliderAni compares against it
    /// to spot a level gain.
    /// </summary>
    private int startLevel = 0;

    void Awake()
    {
        instance = this;
        GameEventDispatcher.addListener(GameEventLibrary.ItemCountChangeEvent, OnItemCountChange);
    }

    void Update()
    {
        // Eases at rate 2 per second and acts once within 0.03 of the target. A target of exactly
        // 1 means a level was gained.
        if (sliderValue != levelSlider.value)
        {
            isSliderChange = true;
            levelSlider.value = Mathf.Lerp(levelSlider.value, sliderValue, Time.deltaTime * 2);
            if (Mathf.Abs(levelSlider.value - sliderValue) < 0.03f)
            {

                if (sliderValue == 1)
                {
                    RolePropertyConfig nowRoleProperty = RolePropertyManager.instance.GetRoleProperty(GameDataManager.getCurrentRoleId());

                    int nowLevel = RolePropertyManager.instance.GetRoleLevel();
                    // At level 30 the bar stays full. Below it, the bar restarts at 0 toward the
                    // new level's fraction, for example 120 of 400 experience gives 0.3.
                    if (nowLevel >= 30)
                    {
                        sliderValue = 1;
                        levelSlider.value = 1;
                    }
                    else
                    {
                        sliderValue = (float)nowRoleProperty.Experience / (float)nowRoleProperty.GetLvelPropertyByLevel(nowRoleProperty.GetRoleLevel()).experence;
                        levelSlider.value = 0;
                    }

                    levelLabel.text = nowLevel.ToString();
                }
                else
                {
                    // Any other target snaps exactly through RefreshSlider, which sets both values
                    // equal and so stops the easing.
                    RefreshSlider();

                } 
                
            }
        }
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener(GameEventLibrary.ItemCountChangeEvent, OnItemCountChange);
    }

    /// <summary>
    /// 消耗经验石的监听
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="evt"></param>
    public void OnItemCountChange(object sender, GameEvent evt)
    {
        // Ignored while inactive, because the listener stays registered from Awake until
        // OnDestroy.
        if (!gameObject.activeSelf)
        {
            return;
        }
        Item item = ItemManager.instance.GetItem(950);
        // With no stones left, this panel closes and the buy panel opens 1000 above the top panel
        // depth.
        if (item.Count <= 0)
        {
            OnClose();
            UIManager.instance.ShowPanel(XPStoneBuyUI.Name, UIManager.instance.GetTopPanelZ() + 1000);
        }
        else
        {
            RefreshLabel();
        }
    }

    public static void Show(bool isBuy)
    {
        // Requires instance from Awake. The panel is placed 1000 above the current top depth
        // before its contents are filled.
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 1000);
        instance.Refresh(isBuy);
    }

    void Refresh(bool _isBuy)
    {
        isBuy = _isBuy;
        levelObj.SetActive(!_isBuy);
        buyBtn.SetActive(_isBuy);
        useBtn.SetActive(!_isBuy);
        buyLabel.SetActive(_isBuy);
        contenLabel.text = _isBuy ? "经验值可以快速升级角色等级" : "哎呀，经验值不够啦，快使用经验晶石升级吧！";
        RefreshLabel();
        RefreshSlider();
        // Captured after the slider refresh, so level gains are measured from the level at the
        // time the panel opened.
        startLevel = RolePropertyManager.instance.GetRoleLevel();
    }

    /// <summary>
    /// 刷新数量
    /// </summary>
    private void RefreshLabel()
    {
        xpCountLabel.text = "x" + ItemManager.instance.GetItem(950).Count;
    }

    /// <summary>
    /// 刷新滑槽
    /// </summary>
    private void RefreshSlider()
    {
        int currentRoleId = GameDataManager.getCurrentRoleId();
        int currntRoleLevel = RolePropertyManager.instance.GetRoleLevel();

        levelLabel.text = currntRoleLevel.ToString();
        RolePropertyConfig nowRoleProperty = RolePropertyManager.instance.GetRoleProperty(currentRoleId);

        // The fraction is current experience over the requirement for the role's level, so 200 of
        // 800 gives 0.25. Setting the slider to the same value avoids any animation.
        sliderValue = (float)nowRoleProperty.Experience / (float)nowRoleProperty.GetLvelPropertyByLevel(nowRoleProperty.GetRoleLevel()).experence;
        levelSlider.value = sliderValue;

        nameLabel.text = ItemManager.instance.GetItem(currentRoleId).name;
    }

    /// <summary>
    /// 播放经验值增加动效
    /// </summary>
    private void ShowSliderAni()
    {
        int currentRoleId = GameDataManager.getCurrentRoleId();
        int currntRoleLevel = RolePropertyManager.instance.GetRoleLevel();
        // A level gain sets the target to 1 so Update fills the bar first. The label is set here
        // only for a gain of two or more; Update sets it after the fill.
        if (currntRoleLevel > startLevel)
        {
            if (currntRoleLevel - startLevel >= 2)
            {
                levelLabel.text = currntRoleLevel.ToString();
            }
            sliderValue = 1;
            startLevel = currntRoleLevel;
        }
        else
        {
            RolePropertyConfig nowRoleProperty = RolePropertyManager.instance.GetRoleProperty(currentRoleId);

            sliderValue = (float)nowRoleProperty.Experience / (float)nowRoleProperty.GetLvelPropertyByLevel(nowRoleProperty.GetRoleLevel()).experence;
        }
      
    }

    /// <summary>
    /// 使用
    /// </summary>
    public void OnUseXPStone()
    {
        // Level 30 is the cap, checked here and in Update; at the cap no stone is spent.
        if (RolePropertyManager.instance.GetRoleLevel() >= 30)
        {
            UIManager.instance.showAlertTip("人物已满级");
        }
        else
        {
            // Spends one ItemID.XP, and only if that succeeds adds 400 experience and starts the
            // bar animation.
            if (ItemManager.instance.UseItem(ItemID.XP, 1))
            {
                RolePropertyManager.instance.AddExerperience(400);
                RefreshLabel();
                ShowSliderAni();
            }
        }
        
    }

    /// <summary>
    /// 买
    /// </summary>
    public void OnBuyXPStone()
    {
        // Reads the price field of item 950 and passes it to PayTools.BuyItem along with the item
        // id, a count of 1 and the XP stone pay position.
        int num = ItemManager.instance.GetItem(950).price;
        PayTools.BuyItem(950, num, 1, PayPos.XPStoneBtn);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
    }
}
