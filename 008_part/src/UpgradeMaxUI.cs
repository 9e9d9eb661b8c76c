/*
 * Shows a one-key full-level panel for a role. The static Show opens the panel through UIManager
 * and relies on Awake having set the static instance, then ShowPage stores the role id, loads its
 * item and rebuilds the view. Flush places a freshly built role model on the Boat child of
 * LeftArea, and ShowUserMaxAttr splits the role's attr5 text into two labels. An ItemUpgradeEvent
 * listener, added in Awake and removed in OnDestroy, closes the panel once the loaded role reaches
 * the maximum level and otherwise rebuilds the model.
 */
using UnityEngine;

public class UpgradeMaxUI : MonoBehaviour
{
    #region 属性
    public const string Name = "OneKeyFullLevelPanel";
    public static UpgradeMaxUI instance;
    public Transform LeftArea;
    GameObject boat;
    public int roleId;
    Item mRole;
    GameObject player1;
    public UILabel maxCoinAttrLabel;
    public UILabel maxPropAttrLabel;
    #endregion


    #region 方法

    public static void Show(int roleId, int depth = 0)
    {
        UIManager.instance.ShowPanel(UpgradeMaxUI.Name, depth);
        // instance is assigned only in Awake, so this call needs the panel's Awake to have run by
        // the time ShowPanel returns.
        instance.ShowPage(roleId);
    }
    void ShowPage(int roleId)
    {
        // The field keeps the id as passed, while only the local copy is shifted into the 100+
        // range for the item lookup; e.g. 3 is stored as 3 but item 103 is loaded.
        this.roleId = roleId;
        if (roleId < 100)
        {
            roleId += 100;
        }
        mRole = ItemManager.instance.GetItem(roleId);
        Flush();
        ShowUserMaxAttr();
    }
    void Awake()
    {
        instance = this;
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnRoleUpgradeEvent);
        // Runs before any ShowPage, so it reads the attributes for whatever roleId the field
        // already holds.
        ShowUserMaxAttr();
    }
    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnRoleUpgradeEvent);
    }
    void OnEnable()
    {
        MusicManager.instance.PlayUpgradeMax();
    }

    #region UI刷新
    void Flush() {
        // The Boat child is looked up once and then cached for later Flush calls.
        if (!boat) {
            boat = LeftArea.FindChild("Boat").gameObject;
        }
        // The skateboard is built at the maximum role level, whatever the role's current level is.
        AddRoleOnBoat(boat.transform, LTUIInterface.instance.GetRoleMaxLevel());
    }
    #region 显示用户属性
    void ShowUserMaxAttr()
    {
        RoleAttr attr = RoleManager.instance.getRoleAttr(roleId);
        string attrdesc = attr.attr5;
        // A non-empty attr5 must hold at least two comma-separated parts, the first for the coin
        // label and the second for the prop label; e.g. "a,b" gives a and b.
        if (!attrdesc.Equals("")) //已满级
        {
            string[] tmp = attrdesc.Split(',');
            maxCoinAttrLabel.text = tmp[0];
            maxPropAttrLabel.text = tmp[1];
        }
        else
        {
            maxCoinAttrLabel.text = "";
            maxPropAttrLabel.text = "";
        }
    }
    #endregion
    void AddRoleOnBoat(Transform boat, int level)
    {
        // Destroying the previous model first keeps a single model on the boat across repeated
        // Flush calls.
        if (player1 != null)
            Destroy(player1);
        player1 = RoleManager.instance.getRoleModel(roleId);
        player1.SendMessage("createSkateBoard", level, SendMessageOptions.DontRequireReceiver);
        player1.SendMessage("hideWaterParticle", SendMessageOptions.DontRequireReceiver);
        // Random.Range with int arguments excludes the upper bound, so the idle animation argument
        // is 1 or 2.
        player1.SendMessage("playIdleAni", Random.Range(1, 3));

        if (player1 != null)
        {
            AddRoleOnBoatPos(player1, boat.transform);
        }
    }

    /// <summary>
    /// Parents the model under the boat with a zeroed local transform and moves each renderer's
    /// object to the UI layer.
    /// </summary>
    void AddRoleOnBoatPos(GameObject role, Transform pos)
    {
        role.transform.parent = pos;
        role.transform.localPosition = Vector3.zero;
        role.transform.localRotation = Quaternion.identity;
        role.transform.localScale = Vector3.one;
        Renderer[] ss = role.GetComponentsInChildren<Renderer>();
        foreach (Renderer s in ss)
        {
            s.gameObject.layer = LayerMask.NameToLayer("UI");
        }
    }
    #endregion


    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    public void OnMaxUpgrade()
    {
        // Looks up the stored roleId without the +100 shift that ShowPage applies.
        Item item = ItemManager.instance.GetItem(roleId);
        LogSender.SaveIntentPayInfo(PayReason.UPGRADE, item.itemId, item.Level, 3, PayPos.POS_ROLE_UPGRADE_UI);
        // No upgrade is requested here; the view is only refreshed while the item is below the
        // maximum level.
        if (item.Level < LTUIInterface.instance.GetRoleMaxLevel()){
            Flush();
        }
    }
    public void OnRoleUpgradeEvent(object sender, GameEvent evt)
    {
        // Checks the item loaded in ShowPage: equal to the maximum closes the panel, anything else
        // rebuilds the model.
        if (mRole.Level == LTUIInterface.instance.GetRoleMaxLevel())
        {
            OnClose();
        }
        else
        {
            Flush();
        }
    }
    #endregion
}
