/*
 * Implements the OpenEggInf hooks for the egg-opening flow: two sound calls, a shop opener, and
 * GetShowModel, which builds the display model for a won item. GetShowModel picks a model source
 * by the OpenEggFrom value and sets a per-source scale, rotation and local offset. It then parents
 * the model under the given container. Scale is read before reparenting and written back
 * afterward, because Unity's parent setter keeps world scale and would otherwise change the local
 * scale chosen here.
 */
using UnityEngine;

public class OpenEggInfImpl : OpenEggInf
{
    public void PlayOneShot()
    {
        MusicManager.instance.PlayDanChou();
    }

    public void PlaySuper()
    {
        MusicManager.instance.PlayTenChou();
    }

    public GameObject GetShowModel(OpenEggFrom from, int itemId, Transform container)
    {
        GameObject model = null;
        Vector3 position = Vector3.zero;
        switch (from)
        {
            case OpenEggFrom.Equipment:
                // Item 851 is special-cased to load the model for id 860 (itemId + 9); every other
                // id loads its own model.
                if (itemId == 851)
                {
                    model = EquipmentManager.instance.GetEquipModel(itemId + 9, null);
                }
                else
                {
                    model = EquipmentManager.instance.GetEquipModel(itemId, null);
                }
                model.transform.localScale = Vector3.one * 0.5f;
                model.transform.localEulerAngles = Vector3.zero;
                break;
            case OpenEggFrom.Weapon:
                // Weapon models are chosen by level, not by id: the owned item's Level plus one,
                // so an item at Level 2 shows the level-3 model.
                model = UIWeaponManager.instance.GetLevelModel(ItemManager.instance.GetItem(itemId).Level + 1);
                model.transform.localScale = Vector3.one * 35f;
                position = new Vector3(200f, -200f, 0f);
                model.transform.localEulerAngles = new Vector3(20f, -155f, 0f);
                break;
            case OpenEggFrom.Pet:
                // Pet 31 uses the UI 3D model and plays its select animation; every other pet uses
                // a Spine skeleton instead.
                if (itemId == 31)
                {
                    model = PetModelManager.SharedPetModelManager().GetPetModel(itemId, ModelType.UI);
                    model.transform.localScale = Vector3.one * 105f;
                    position = new Vector3(3f, -108f, 0f);
                    model.transform.localEulerAngles = new Vector3(20f, -155f, 0f);
                    if (model.GetComponent<PetAnimsCtrl>() != null)
                    {
                        model.GetComponent<PetAnimsCtrl>().PlayUISelect(itemId);
                    }
                }
                else
                {
                    model = PetModelManager.SharedPetModelManager().getPetSpine(itemId);
                    model.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    position = new Vector3(0f, -100f, 0f);
                    model.transform.localScale = Vector3.one * 110f;
                    SkeletonAnimation skeleton = model.GetComponent<SkeletonAnimation>();
                    if (skeleton != null)
                    {
                        // Track 0 plays zhaohuan once and then queues a looping idle: pet 33 idles
                        // with daiji2, all other Spine pets with daiji.
                        skeleton.state.SetAnimation(0, "zhaohuan", false);
                        if (itemId == 33)
                        {
                            skeleton.state.AddAnimation(0, "daiji2", true, 0f);
                        }
                        else
                        {
                            skeleton.state.AddAnimation(0, "daiji", true, 0f);
                        }
                    }
                }
                break;
            case OpenEggFrom.RoleWeapon:
                model = RoleWeaponManager.instance.GetWeaponModelById(itemId);
                model.transform.localScale = Vector3.one * 160f;
                model.transform.localRotation = Quaternion.identity;
                position = new Vector3(0f, -96f, 0f);
                break;
        }
        // The caller must pass one of the four handled sources; any other value leaves model null
        // when it reaches this line.
        Vector3 scale = model.transform.localScale;
        model.transform.parent = container;
        model.transform.localPosition = position;
        model.transform.localScale = scale;
        return model;
    }

    public void ShowShop()
    {
        // Opens the store 900 above the current top panel, so it appears over whatever panel is
        // currently on top.
        UIManager.instance.ShowPanel("StorePanel", UIManager.instance.GetTopPanelZ() + 900);
    }
}
