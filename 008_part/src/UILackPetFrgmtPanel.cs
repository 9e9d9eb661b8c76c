/*
 * Tells the player how many fragments are still missing for a pet and sets up the egg entry to get
 * them.
 */
using UnityEngine;

public class UILackPetFrgmtPanel : MonoBehaviour
{
    private const string Name = "UILackPetFrgmtPanel";
    private static UILackPetFrgmtPanel instance = null;

    public UISprite SpIcon;
    public UILabel CountLbl;
    public UIOpenEggEnter EggEnter;
    int petId;
    private void Awake()
    {
        instance = this;
    }

    public static void Show(int petId,  int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.petId = petId;
        instance.initPage();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name,false);
    }

    private void initPage()
    {
        // Fragment ids are offset from pet ids: pet 31 maps to 1040, and pet 35 to 1044.
        int fragmentId= petId - 31 + 1040;
        Item fItem =ItemManager.instance.GetItem(fragmentId);
        SpIcon.spriteName = fItem.spriteName;
        int curHave = fItem.Count;
        PetAttribute pet=PetManager.SharedPetManager().GetPetAttribute(petId);
        int needNum= pet.GetChargeCostItem().Count;
        // Shows the shortfall, needed minus owned; with 10 needed and 4 owned it reads ×6.
        CountLbl.text = "×" + (needNum - curHave);

        EggEnter.Init(petId,fragmentId,needNum,false, OpenEggFrom.Lack_Of_Petfragment, true);
    }

    public void OnClose()
    {
        Hide();
    }
}
