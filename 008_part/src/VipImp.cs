/*
 * Implements VipInterface by forwarding each call to game singletons. It handles model lookup, VIP
 * sound playback and the validation-UI check. When the VIP level rises, it refreshes whichever
 * model-level panels are currently open.
 */
using UnityEngine;

public class VipImp : VipInterface
{
    public void PlayUISelect(GameObject player)
    {
        player.AddComponent<UIAnimatorControl>().PlayIdle(0);
    }

    public GameObject GetModelById(int id)
    {
        Item item = ItemManager.instance.GetItem(id);
        // Only items tagged role get a model; any other tag returns null, so callers must handle a
        // null result.
        if (item.tag == "role")
        {
            return RoleManager.instance.getRoleModel(id);
        }
        return null;
    }

    public void OnVIPLevelUp()
    {
        GameObject go = UIManager.instance.GetPanel("ModelLevelShowPanel");
        // The show panel is refreshed only when it exists and is active, by handing it a fresh
        // message from ModelLevelManager before Flush redraws it.
        if (go != null && go.activeSelf)
        {
            ModelLevelShowMessage message = ModelLevelManager.instance.getLevelShowMessage();
            UI_ModelLevelShowPanel.instance.message = message;
            UI_ModelLevelShowPanel.instance.Flush();
        }

        GameObject go1 = UIManager.instance.GetPanel("ModelLevelResultPanel");
        if(go1 != null && go1.activeSelf)
        {
            // The result panel's flag is cleared before ModelLevelManager updates the VIP data for
            // that panel.
            UI_ModelLevelResultPanel.instance.getNowLevelVIPReward = false;
            ModelLevelManager.instance.UpdateVIPFromResultPanle();
        }
    }

    public void PlayVIPSound(int index)
    {
        MusicManager.instance.PlayVIPsound(index);
    }

    public bool ShowValidateUI()
    {
        return EndlessManager.instance.IsShowValidateUI();
    }
}
