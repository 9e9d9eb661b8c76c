/*
 * Panel for egg draws. Show opens the panel and then calls Init on instance, which Awake sets, so
 * Awake must have run during ShowPanel. Each draw goes through OpenEggManager.OpenEgg. The panel
 * then lists the rewards, checks the parameter's unlock status, and refreshes the model and
 * fragment label.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 开蛋(神秘探险)界面
/// </summary>
public class OpenEggUI : MonoBehaviour
{
    public const string Name = "OpenEggPanel";
    public static OpenEggUI instance;

    public Transform modelContainer;
    public UILabel fragmentLabel;
    public UILabel onePriceLabel;
    public UILabel tenPriceLabel;
    public UILabel rewardLabel;

    private OpenEggFrom mFrom;
    private OpenEggParam mParam;
    private GameObject mModel;

    void Awake()
    {
        instance = this;
    }

    public static void Show(OpenEggFrom from, OpenEggParam param, int depth = 0, bool changeUI = false)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.Init(from, param);
    }

    void Init(OpenEggFrom from, OpenEggParam param)
    {
        mFrom = from;
        mParam = param;
        // Only the price counts are shown, taken from OpenEggManager's single and ten prices.
        onePriceLabel.text = OpenEggManager.Instance.GetPrice(false).Count.ToString();
        tenPriceLabel.text = OpenEggManager.Instance.GetPrice(true).Count.ToString();
        rewardLabel.text = "";
        ShowModel();
        RefreshFragment();
    }

    void ShowModel()
    {
        // The previous model is destroyed first so repeated calls don't stack models. With an
        // itemId of 0 or below, no model is built.
        if (mModel != null)
        {
            Destroy(mModel);
            mModel = null;
        }
        if (mParam.itemId > 0)
        {
            mModel = OpenEggManager.Instance.eggInf.GetShowModel(mFrom, mParam.itemId, modelContainer);
        }
    }

    void RefreshFragment()
    {
        if (mParam.fragmentId > 0)
        {
            // Shows owned over needed fragments, for example 3/10. With no fragment the label is
            // cleared.
            fragmentLabel.text = ItemManager.instance.GetItem(mParam.fragmentId).Count + "/" + mParam.count;
        }
        else
        {
            fragmentLabel.text = "";
        }
    }

    //单抽
    public void OnOneShot()
    {
        OpenEgg(false);
    }

    //十连抽
    public void OnSuper()
    {
        OpenEgg(true);
    }

    void OpenEgg(bool isTen)
    {
        List<Item> rewards = OpenEggManager.Instance.OpenEgg(mParam, isTen);
        // null means the price could not be paid, so the shop opens and nothing else changes.
        if (rewards == null)
        {
            OpenEggManager.Instance.eggInf.ShowShop();
            return;
        }
        if (isTen)
        {
            OpenEggManager.Instance.eggInf.PlaySuper();
        }
        else
        {
            OpenEggManager.Instance.eggInf.PlayOneShot();
        }

        string content = "";
        foreach (Item item in rewards)
        {
            content += item.name + "+" + item.Count + "\n";
        }
        rewardLabel.text = content;

        // canContinue must be set, since it is invoked after every paid draw. On CanUnlock,
        // fragments are spent only when fragmentId and count are both positive, OnResult is
        // optional, and the model is rebuilt.
        if (mParam.canContinue() == (int)OpenEggParam.OpenEggStatus.OpenEggStatus_CanUnlock)
        {
            if (mParam.fragmentId > 0 && mParam.count > 0)
            {
                ItemManager.instance.UseItem(mParam.fragmentId, mParam.count);
            }
            if (mParam.OnResult != null)
            {
                mParam.OnResult(true);
            }
            ShowModel();
        }
        // Runs last so the label counts fragments after the draws and any spending.
        RefreshFragment();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
    }
}
