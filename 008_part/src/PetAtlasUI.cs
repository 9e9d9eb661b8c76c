/*
 * Shows one pet model per configured pet, each attached under a child of pets named "Pet" plus a
 * one-based index. When the panel is enabled, it fetches the pet manager, rebuilds every model
 * through Refresh and may open a gift panel. Refresh destroys the old models and sizes a new array
 * to the total pet count. It then sets the button label and tip from two states: whether all pets
 * are loaded, and the atlas-load flag. OkBtnClick branches on the same two states, so the two
 * methods must stay in step.
 */
using UnityEngine;

public class PetAtlasUI : MonoBehaviour {

    public static string Name = "PetAtlasPanel";

    public Transform pets;
    public GameObject[] petModels;

    private PetManager petMgr;
    public UILabel okBtnLabel;
    public GameObject tipLabel;
    public bool isPetShowAll;

    void OnEnable()
    {
        petMgr = PetManager.SharedPetManager();
        Refresh();
        ShowGift();

    }

    private void ShowGift()
    {
        // Item IDs 31 through 34 are checked in order. The gift panel opens on the first one whose
        // count is zero or less, and does not open if all four are held.
        for (int i = 31; i < 35;i++ )
        {
            if (ItemManager.instance.GetItem((ItemID)i).Count <= 0)
            {
                UIManager.instance.ShowPanel("GifPanel", 1000);
                return;
            }
        }
    }

    public void Refresh()
    {
       int petCount = petMgr.m_PetConfigs.m_TotalPetCount;
       if (petModels != null)
       {
           for (int i = 0; i < petModels.Length; i++)
               Destroy(petModels[i]);
       }
       petModels = null;
       // The array is rebuilt at the current total count after the old models were destroyed
       // above, so a changed pet total gets a matching array.
       petModels = new GameObject[petCount];

       for (int i = 0; i < petCount;i++)
       {
           InitPetModel(i);
       }

       isPetShowAll = PetModelManager.SharedPetModelManager().IsAllPetLoaded();
       // These branches mirror OkBtnClick, which picks its action from the same isPetShowAll and
       // IsPetAtlasLoad values.
       if (isPetShowAll)       {
           okBtnLabel.text = "好的";
           tipLabel.SetActive(false);
       }
       else if (!petMgr.IsPetAtlasLoad)
       {
           okBtnLabel.text = "下载有礼";
       }
       else
       {
           okBtnLabel.text = "更新宠物";
           tipLabel.SetActive(false);
       }
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name,false);
    }

    public void OkBtnClick()
    {
       if(isPetShowAll)
       {
           OnClose();
       }
       else if (!petMgr.IsPetAtlasLoad)
        {
            if (!PaymentManager.instance.paymentSdk.isHaveInternet)
            {
                UIManager.instance.showAlertTip("网络未连接");
                return;
            }
            UIManager.instance.ShowPanel(PetloadModelUI.Name, 500);
        }
        else
        {
            if (!PaymentManager.instance.paymentSdk.isHaveInternet)
            {
                UIManager.instance.showAlertTip("网络未连接");
                return;
            }
            UIManager.instance.ShowPanel("LoadingAllPetAssetPanel", 500);
            // Refresh is passed as the callback so every model and the button label are rebuilt
            // once all prefabs are loaded.
            PetModelManager.SharedPetModelManager().InitAllPetPrefabs(Refresh);
        }
    }

    public void UpdatePetModel(int petId)
    {
        // petId indexes petModels directly, so it must lie between 0 and the pet count from the
        // last Refresh; for example, pet 0 sits under "Pet1".
        if (petModels[petId] != null)
        {
            PetModelCtrl pmc = petModels[petId].GetComponent<PetModelCtrl>();
            if (pmc != null)
                pmc.UpdatePetModel();
        }
        else
        {
            InitPetModel(petId);
        }
        // Only the flag is updated here; the button label and tip keep the values the last Refresh
        // gave them.
        isPetShowAll = PetModelManager.SharedPetModelManager().IsAllPetLoaded();
    }

    private void InitPetModel(int petId)
    {
        // Destroys the slot's earlier model so re-initialising does not leave two models under one
        // slot.
        if (petModels[petId] != null) Destroy(petModels[petId]);

        Transform pet = pets.FindChild("Pet" + (petId + 1));
        GameObject o = PetModelManager.SharedPetModelManager().GetPetModel(petId, ModelType.ATLAS_MODEL);
       
        // If the slot or the model is missing, nothing is attached, yet o is still stored below,
        // so UpdatePetModel will call InitPetModel again for a null entry.
        if (pet != null && o != null)
        {
            GameUtil.SetGameObjectLayer(o, LayerMask.NameToLayer("UI"));
            o.transform.parent = pet;
            o.transform.localPosition = Vector3.zero;
            o.transform.localRotation = Quaternion.identity;
            o.transform.localScale = Vector3.one;
            if (o.gameObject.name == "PetEgg")
            {
                foreach (Transform effect in o.transform)
                {
                    effect.localPosition = new Vector3(-14.3f, 65, -100);
                }
            }
            Transform target = pets.FindChild("Pet" + (petId + 1));
            target.FindChild("shadow").gameObject.SetActive(false);
        }
        
        petModels[petId] = o;
    }

    public void GetPetBtnClick()
    {
        UIManager.instance.HidePanel(Name,false);
    }
}
