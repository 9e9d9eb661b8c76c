/*
 * Runs the prompt for loading pet assets. On OK, if any pet model slot is empty, it hides itself,
 * shows the loading panel and loads every pet prefab. When loading ends, OnPetAtlas marks the
 * atlas as loaded, adds 2500 coins and refreshes an open atlas panel.
 */
using UnityEngine;

public class PetloadModelUI : MonoBehaviour {
    public static string Name = "LoadingPetModelPanel";
    public bool isShowProcessPanel = false;

    PetModelManager pmm;

    void OnEnable() {
        pmm = PetModelManager.SharedPetModelManager();
    }

    /// <summary>
    /// The first null slot starts a full load of all prefabs and returns. With every slot filled,
    /// only the loading panel is shown, and OnPetAtlas never runs to hide it.
    /// </summary>
    public void OnOkBtnClick() {
        for (int i = 0; i < pmm.m_PetModels.Length; i++) {
            if (pmm.m_PetModels[i] == null) {
                UIManager.instance.HidePanel(Name);
                UIManager.instance.ShowPanel("LoadingAllPetAssetPanel", 500);
                PetModelManager.SharedPetModelManager().InitAllPetPrefabs(OnPetAtlas);
                return;
            }
        }
        UIManager.instance.ShowPanel("LoadingAllPetAssetPanel", 500);
    }

    void OnPetAtlas() {
        UIManager.instance.HidePanel("LoadingAllPetAssetPanel");
        PetManager.SharedPetManager().IsPetAtlasLoad = true;
        ItemManager.instance.AddItem(ItemID.金币, 2500);
        // SendMessage with DontRequireReceiver does not raise an error if the atlas panel has no
        // Refresh method.
        if (UIManager.instance.GetPanel(PetAtlasUI.Name) != null) {
            UIManager.instance.GetPanel(PetAtlasUI.Name).SendMessage("Refresh", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void OnClose() {
        UIManager.instance.HidePanel(Name);
    }
}
