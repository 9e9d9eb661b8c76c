/*
 * Runs the role property panel, showing a role's level, experience, fight value, currencies, 3D
 * model and five property rows. Show stores the role id in a static field before the panel opens,
 * and OnEnable then loads the config through RefreshPage, builds the model and plays the intro
 * tweens. A RolePropertyUpgradeEvent triggers floating "+value" labels, a page refresh and the
 * row's slider animation, while Update counts the displayed fight value toward the stored one.
 * ModelLevelManager.RolePropertyTouchCount drives a short tutorial from the property finger (1) to
 * one-key upgrade (2) to the exit finger (3).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RolePropertyUI : MonoBehaviour
{

    public const string Name = "RolePropertyPanel";
    /// <summary>
    /// Set in Awake, so it refers to the last panel that woke.
    /// </summary>
    public static RolePropertyUI instance;
    public UILabel coinNumLabel;
    public UILabel diaNumLabel;

    public UILabel levelLabel;
    public UISlider levelSlider;
    public UILabel fightLabel;
    public UI_SpriteLabel fightSpriteLabel;
    public UILabel nameLabel;
    public Transform rolePos;
    public UISlider experienceSlider;
    public List<RolePropertyItem> proItems = new List<RolePropertyItem>();
    public GameObject rolePropertyItem;
    public Transform propertyTrans;
    GameObject roleModel;
    UIAnimatorControl roleAni;
    /// <summary>
    /// Static so that Show can set it before the panel object is enabled; it defaults to 100.
    /// </summary>
    static int roleId;

    RolePropertyConfig rolePr;

    /// <summary>
    /// Indexed by propertyId for the floating label colour, so it needs one entry per row.
    /// </summary>
    public Color[] propertyColors = new Color[5];

    public UILabel totalPriceLabel;
    public UILabel disPriceLabel;
    public UILabel fightValueChangeLabel;
    public int fightLabelSpeed = 10;
    bool isFirstIn = true;
    public GameObject spFinger;
    public GameObject exitFinger;
    public GameObject OneKeyBtn;
    public GameObject ExitBtn;
    public GameObject upgradeMask;
    public UITweener[] PageStartAni;
    /// <summary>
    /// Labels per upgrade come from Random.Range(minCount, maxCount), which excludes the max, so 5
    /// to 9 with these defaults.
    /// </summary>
    public int minCount = 5;
    public int maxCount = 10;
    public float timeNap = 0.1f;
    public float labelTimeMin = 0.5f;
    public float labelTimeMax = 0.5f;
    public Vector3 v3 = Vector3.one;
    public float leftPosX = -200;
    public float rightPosX = 200;
    public float downPos = 150;
    public float upPos = 200;
    /// <summary>
    /// Number of label bursts still running; it staggers new bursts and tells when old labels may
    /// be cleared.
    /// </summary>
    int isShowLabel = 0;
    public float manyLabelWaitTime = 0.3f;
    public float stayTime = 0.5f;

    TweenPosition fightTp;
    TweenAlpha fightTa;

    void Awake()
    {
        instance = this;
        // Listeners are added in Awake and removed in OnDestroy, so they stay registered while the
        // panel is hidden.
        GameEventDispatcher.addListener("RolePropertyUpgradeEvent", OnRolePropertyUpgrade);
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemLevelChange);
    }
    void OnDestroy()
    {
        GameEventDispatcher.removeListener("RolePropertyUpgradeEvent", OnRolePropertyUpgrade);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemLevelChange);

    }


    /// <summary>
    /// Fight value currently on screen; Update moves it toward rolePr.FightValue.
    /// </summary>
    int lastFightValue = 0;

    void Update()
    {
        // rolePr is loaded by RefreshPage in OnEnable, which runs before the first Update.
        if (lastFightValue != rolePr.FightValue)
        {
            // The value eases and truncates, e.g. from 1000 toward 2000 with deltaTime 0.016 and
            // speed 10 it becomes 1160. It snaps to the target once the gap is under 20 or the
            // target is lower.
            lastFightValue = (int)Mathf.Lerp(lastFightValue, rolePr.FightValue, Time.deltaTime * fightLabelSpeed);

            if (rolePr.FightValue - lastFightValue < 20)
            {
                lastFightValue = rolePr.FightValue;
            }

            fightSpriteLabel.ShowContent(lastFightValue + "");
        }
    }

    public static void Show(int _roleId = 100)
    {
        // Set before ShowPanel, because OnEnable reads it.
        roleId = _roleId;
        
        UIManager.instance.ShowPanel(Name,
            UIManager.instance.GetTopPanelZ() + 1500);

        AldeniaManager.instance.logSender.SendTmpLog(-1002, -1, -1, null);
    }

    void OnEnable()
    {
        fightTp = fightValueChangeLabel.gameObject.GetComponent<TweenPosition>();
        fightTa = fightValueChangeLabel.gameObject.GetComponent<TweenAlpha>();
        // Resetting isFirstIn lets RefreshFightValue show the real value at once instead of
        // counting up from an old one.
        isFirstIn = true;
        RefreshPage();
        CreateRoleModel();
        RefreshCurrency();
        PlayPageAni();
    }

    void PlayPageAni()
    {
        foreach (UITweener tweener in PageStartAni)
        {
            // Each tween restarts from its start state, so the intro plays on every opening.
            tweener.ResetToBeginning();
            tweener.PlayForward();
        }
    }

    void RefreshPage()
    {
        rolePr = RolePropertyManager.instance.GetRoleProperty(roleId);
        // Rows are created once and re-initialised on every refresh.
        CreatePropertyItems();
        foreach (RolePropertyItem proItem in proItems)
        {
            proItem.Init(rolePr.roleId, proItem.propertyId, PayPos.RolePropertyUpgrade);
        }

        int level = rolePr.GetRoleLevel();

        // Tutorial step 1: the property finger shows only at touch count 1 with role level 2.
        spFinger.SetActive(ModelLevelManager.instance.RolePropertyTouchCount == 1 && level == 2);
        exitFinger.SetActive(false);
        upgradeMask.SetActive(false);
        levelLabel.text = level + "";
        nameLabel.text = ItemManager.instance.GetItem(roleId).name;
        RefreshFightValue();
        // Below level 30 the bar is experience over the amount the current level needs, e.g. 150
        // of 300 gives 0.5.
        if (level < 30)
        {
            experienceSlider.value = (float)rolePr.Experience / (float)rolePr.GetLvelPropertyByLevel(rolePr.GetRoleLevel()).experence;
        }
        else//满级
        {
            experienceSlider.value = 1;
        }
        //一键升级
        totalPriceLabel.text = rolePr.GetOneKeyUpgradePrice() + "";
        // The discounted price is the total times the discount factor, e.g. 200 × 0.8 = 160.
        disPriceLabel.text = (rolePr.GetOneKeyUpgradePrice() * rolePr.GetOneKeyDisCount()) + "";

    }

	#region 创建人物模型

	void CreateRoleModel()
	{
        // The earlier model is destroyed, so reopening the panel does not stack models.
        if (roleModel != null)
            Destroy(roleModel);
            
        roleModel = RoleManager.instance.getRoleModel(roleId);
		roleModel.transform.parent = rolePos;
		roleModel.transform.localRotation = Quaternion.identity;
		// The model and all its children move to the UI layer, and scale, rotation and position
		// are reset under rolePos.
		roleModel.layer = LayerMask.NameToLayer("UI");
		NGUITools.SetChildLayer(roleModel.transform, LayerMask.NameToLayer("UI"));  // 设置3D模型为2D层级
		roleModel.transform.localScale = Vector3.one;
		roleModel.transform.localPosition = Vector3.zero;
		// Each new model gets its own UIAnimatorControl; CreateRolePropertyEffect later plays
		// animations through roleAni.
		roleAni = roleModel.AddComponent<UIAnimatorControl>();
			roleAni.PlayIdle (0);
	}

	#endregion

    public void OnStartGameClick()
    {
        if (exitFinger.activeSelf)
        {
            exitFinger.SetActive(false);
        }
        // The panel is hidden with false here, while OnClose hides it with true and also ends
        // one-key mode.
        UIManager.instance.HidePanel(Name, false);
        if (UI_ModelLevelResultPanel.instance != null)
        {
            OnClose();
            // showGifts is cleared before showStarRewards, so the rewards are shown only once.
            if (UI_ModelLevelResultPanel.instance.showGifts)
            {
                UI_ModelLevelResultPanel.instance.showGifts = false;
                UI_ModelLevelResultPanel.instance.showStarRewards();
            }
        }
    }

    void RefreshCurrency()
    {
        coinNumLabel.text = ItemManager.instance.GetItem(ItemID.Coin).Count + "";
        diaNumLabel.text = ItemManager.instance.GetItem(950).Count + "";
    }
    void CreatePropertyItems()
    {
        // Rows are built only when the list is empty, so rows set in the inspector are used as
        // they are.
        if (proItems != null && proItems.Count > 0)
        {
            return;
        }
        // Five rows are placed 120 units apart downward. Row i gets propertyId i, which is why
        // proItems[propertyId] finds a row.
        for (int i = proItems.Count; i < 5; i++)
        {
            GameObject proItemObj = Instantiate(rolePropertyItem);
            proItemObj.transform.parent = propertyTrans;
            proItemObj.transform.localPosition = new Vector3(0, -i * 120); ;
            proItemObj.transform.localScale = Vector3.one;
            RolePropertyItem item = proItemObj.GetComponent<RolePropertyItem>();
            item.propertyId = i;
            proItems.Add(item);
        }
    }
    //玩家升级
    public void OnExperienceAdd()
    {
        UIManager.instance.ShowPanel("XPStoneBuyPanel",
                        UIManager.instance.GetTopPanelZ() + 1000);
    }

    public void OnCoinAdd()
    {
        UIManager.instance.ShowPanel("StorePanel",
            UIManager.instance.GetTopPanelZ() + 1000);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
        RolePropertyManager.instance.EndOneKey();
    }

    public void OnKeyUpgrade()
    {
        // A false result leads to the same tips as a refused single upgrade, with 30 as the cap.
        if (!RolePropertyManager.instance.OnekeyUpgradeProperty(rolePr.roleId, PayPos.RolePropertyUpgrade))
        {
            if (RolePropertyManager.instance.GetRoleLevel() >= 30)
            {
                UIManager.instance.showAlertTip("属性已达到最高等级");
            }
            //升级人物
            else
            {
                UIManager.instance.showAlertTip("属性已达到最高等级请升级人物");
                Item xpStone = ItemManager.instance.GetItem(950);
                if (xpStone.Count > 0)
                {
                    XPStoneUI.Show(false);
                }
                else
                {
                    //打开经验石购买界面
                    UIManager.instance.ShowPanel("XPStoneBuyPanel",
                        UIManager.instance.GetTopPanelZ() + 1000);
                }
            }

            return;
        }


        //显示引导手
        if (ModelLevelManager.instance.RolePropertyTouchCount == 2 && rolePr.GetRoleLevel() == 2)
        {
            Invoke("ShowExitToturial", 3);
            ModelLevelManager.instance.RolePropertyTouchCount += 1;
            ShowMackGroup();
        }

    }

    void ShowMackGroup()
    {
        upgradeMask.SetActive(true);
    }

    void ShowExitToturial()
    {
        // Both buttons are given depth 10 so they show together with the finger.
        UIManager.SetDepth(10, OneKeyBtn.transform, false, true);
        UIManager.SetDepth(10, ExitBtn.transform, true, true);
        exitFinger.SetActive(true);
        upgradeMask.SetActive(false);
    }

    public void UpgradeRoleLevel()
    {
        // Raising the level and refreshing updates lock states, caps and the experience bar.
        rolePr.SetRoleLevel(rolePr.GetRoleLevel() + 1);

        RefreshPage();
    }

    public void RefreshFightValue()
    {
        rolePr = RolePropertyManager.instance.GetRoleProperty(roleId);

        //没有发生变化
        if (rolePr.FightValue - lastFightValue == 0)
        {
            return;
        }
        // The first call after enabling shows the real value directly; later changes are left for
        // Update to count up.
        if (isFirstIn)
        {
            lastFightValue = rolePr.FightValue;
            fightSpriteLabel.ShowContent(rolePr.FightValue + "");
        }
        isFirstIn = false;
        fightLabel.text = lastFightValue + "";
    }

    public void ShowPropertyLabelAdd(int propertyId)
    {
        // Old labels are cleared only when no burst is running, so overlapping upgrades add to the
        // labels already on screen.
        if (isShowLabel == 0)
        {
            addLabelPos.transform.DeleteAllChild();
        }
        isShowLabel++;
        float add = rolePr.GetPropertyAdd(propertyId);
        StartCoroutine(PropertyAddAni(propertyId));
    }

    IEnumerator PropertyAddAni(int propertyId)
    {
        // Each burst waits by the number running, e.g. the third concurrent burst waits 3 × 0.3 =
        // 0.9 s.
        yield return new WaitForSeconds(isShowLabel * manyLabelWaitTime);

        int count = Random.Range(minCount, maxCount);
        float addValue = rolePr.GetPropertyAdd(propertyId);
        // The property's gain is split evenly across the labels, and each label shows one share.
        float value = addValue / count;
        string content;
        if (propertyId == 0)
        {
            content = value + "";
        }
        else if (propertyId == 2)
        {
            content = (int)(value * 100 + 0.01) + "%";
        }
        else
        {
            // Formatted as a one-decimal percent like the rows; a single digit gets a leading
            // zero, e.g. 3 → "03" → "0.3%".
            content = ((int)(value * 1000)) + "";
            if (content.Length == 1)
            {
                content = content.Insert(content.Length - 1, "0");
            }
            content = content.Insert(content.Length - 1, ".") + "%";
        }

        for (int i = 0; i < count; i++)
        {
            yield return new WaitForSeconds(timeNap);
            GameObject go = NGUITools.AddChild(addLabelPos, propertyAddLabel);
            UILabel ll = go.GetComponent<UILabel>();
            ll.text = rolePr.GetPropertyName(propertyId) + "+" + content;
            ll.color = propertyColors[propertyId];

            StartCoroutine(PropertyStay(go));
        }
        // The counter is released once a burst has spawned all its labels, not when they fade.
        if (isShowLabel > 0)
        {
            isShowLabel--;
        }

    }

    public UnityEngine.GameObject propertyAddLabel;
    //飘出特效
    public GameObject addLabelPos;
    IEnumerator PropertyStay(GameObject go)
    {
        // After stayTime each label drifts to a random point in the x and y ranges, with z always
        // 0. It fades out over durTime, 0.5 s with the defaults.
        yield return new WaitForSeconds(stayTime);
        float x = UnityEngine.Random.Range(leftPosX, rightPosX);
        float y = UnityEngine.Random.Range(downPos, upPos);
        float z = UnityEngine.Random.Range(0, 0);
        float durTime = UnityEngine.Random.Range(labelTimeMin, labelTimeMax);
        TweenPosition.Begin(go, durTime, new Vector3(x, y, z));
        TweenAlpha.Begin(go, durTime, 0);
    }

    GameObject propertyUpgradeEffect;
    public void OnRolePropertyUpgrade(object sender, GameEvent evt)
    {
        // A hidden panel ignores upgrades.
        if (!gameObject.activeSelf)
        {
            return;
        }

        UI_RolePropertyUpgradeEvent e = (UI_RolePropertyUpgradeEvent)evt;
        ShowPropertyLabelAdd(e.propertyId);
        RefreshFightValue();
        RefreshPage();
        // The row index equals propertyId, as set up in CreatePropertyItems.
        proItems[e.propertyId].ShowUpgradeAni();
        CreateRolePropertyEffect();
        // Tutorial step 1 ends on the first property upgrade: the finger hides and the count moves
        // to 2.
        if (ModelLevelManager.instance.RolePropertyTouchCount == 1)
        {
            spFinger.SetActive(false);
            ModelLevelManager.instance.RolePropertyTouchCount += 1;
        }
        if (RolePropertyManager.instance.IsRolePropertyMaxLevel(roleId))
        {
            Item diamond = ItemManager.instance.GetItem(950);

        }

        // This count is read for the current game role rather than roleId; when it is 0 the page
        // is refreshed once more.
        int count = RolePropertyManager.instance.GetRoleProperty(GameDataManager.getCurrentRoleId()).GetOnekeyUpgradeCount();
        if (count == 0)
        {
            RefreshPage();
        }
    }

    /// <summary>
    /// Any item change refreshes both currencies and the page, since prices and row states read
    /// item counts.
    /// </summary>
    public void OnItemCountChange(object sender, GameEvent evt)
    {
        RefreshCurrency();
        RefreshPage();
    }

    public void CreateRolePropertyEffect()
    {
        roleAni.PlayUpgrade(0);
        // The effect is created once under rolePos, 0.4 forward on z, and reused; each call
        // replays the model's upgrade animation.
        if (propertyUpgradeEffect == null)
        {
            propertyUpgradeEffect = NGUITools.AddChild(rolePos.gameObject, ModelLevelManager.instance.GetRolePropertyEffect());
            propertyUpgradeEffect.transform.localPosition = new Vector3(0, 0, 0.4f);
        }
    }

    //经验石购买
    public void OnItemLevelChange(object sender, GameEvent evt)
    {
        ItemUpgradeEvent e = (ItemUpgradeEvent)evt;
        // Only XPStone upgrades trigger a refresh.
        if (e.itemId == ItemID.XPStone)
        {
            RefreshPage();
        }
    }

}
