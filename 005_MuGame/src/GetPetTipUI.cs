/*
 * Shows the reward tip panel for the static reward item. When the panel is enabled, any previous
 * pet model is destroyed and the pet view is built: the pet's model is placed under petRoot, and a
 * level-prefixed name, the description and quality stars are filled in. ShowGetEgg and ShowGetItem
 * fill the same labels for an egg model or a plain item sprite with its count.
 */
using MuGame;
using UnityEngine;

public class GetPetTipUI : MonoBehaviour
{
    public static string Name = "GetPetTipPanel";

    public Transform petRoot;

    public UILabel name;

    public UILabel info;

    public UISprite rewardSprite;

    /// <summary>
    /// Static, so it has to be assigned before the panel is enabled; ShowGetPet reads it straight
    /// away.
    /// </summary>
    public static Item reward;

    public Transform levelsTrans;
    public GameObject[] levels;

    public UILabel labOK;

    private GameObject pet;

    public void OnEnable()
    {
        // Destroys the model from the previous showing so that only one pet sits under petRoot.
        if (this.pet != null)
            Object.Destroy(this.pet);
        ShowGetPet();
    }

    //显示对话框
    private void ShowGetPet()
    {
        this.rewardSprite.gameObject.SetActive(false);
        Item item = reward;
        int petId = PetManager.SharedPetManager().TryConvertToPetId(item.itemId);
        this.pet = PetModelManager.SharedPetModelManager().GetUIPetModel(petId);
        if (this.pet != null)
        {
            this.pet.transform.parent = this.petRoot;
            this.pet.transform.localPosition = Vector3.zero;
            this.pet.transform.localRotation = Quaternion.identity;
            this.pet.transform.localScale = Vector3.one;
            // The birth animation plays only when the model has a PetAnimsCtrl component.
            if (this.pet.GetComponent<PetAnimsCtrl>() != null)
                this.pet.GetComponent<PetAnimsCtrl>().PlayBorn();
        }
        PetAttribute petattr = PetManager.SharedPetManager().GetPetAttribute(petId);

        // The level shown comes from ItemManager's copy of the item, not from the reward object
        // itself.
        int showMaxLevel = ItemManager.instance.GetItem(item.itemId).Level;
        this.name.text = showMaxLevel+"级" + item.name;
        this.info.text = item.description;
        setLevels(item.quality);
    }

    //显示对话框
    private void ShowGetEgg()
    {
        this.rewardSprite.gameObject.SetActive(false);
        this.pet = PetModelManager.SharedPetModelManager().GetPetEggModel();
        if (this.pet != null)
        {
            this.pet.transform.parent = this.petRoot;
            this.pet.transform.localPosition = Vector3.zero;
            this.pet.transform.localRotation = Quaternion.identity;
            this.pet.transform.localScale = Vector3.one;
            Animation animation = this.pet.GetComponentInChildren<Animation>();
            if (animation != null)
            {
                // Egg models play their idle clip; this branch skips any model without an
                // Animation in its children.
                animation.Play("idle");
            }
        }
        Item item = reward;
        int petId = PetManager.SharedPetManager().TryConvertToPetId(item.itemId);
        PetAttribute petattr = PetManager.SharedPetManager().GetPetAttribute(petId);
        
        int showMaxLevel = ItemManager.instance.GetItem(item.itemId).Level;
        this.name.text = showMaxLevel + "级宠物蛋";
        this.info.text = "可以孵化出" + showMaxLevel + "级宠物：" + item.name;
        setLevels(item.quality);
    }

    //显示对话框
    private void ShowGetItem()
    {
        this.rewardSprite.gameObject.SetActive(true);
        this.name.text = reward.name+"x"+reward.Count;
        this.info.text = reward.description;
        // Item sprites are enlarged 1.8 times relative to their normal scale.
        this.rewardSprite.transform.localScale = Vector3.one * 1.8f;
        this.rewardSprite.spriteName = reward.spriteName;
        setLevels(reward.quality);
    }

    /// <summary>
    /// Turns on the first `level` star objects and hides the rest. An empty array or a level of 0
    /// or below hides the whole row.
    /// </summary>
    void setLevels(int level)
    {
        if (levels!=null && levels.Length>0&&level>0)
        {
            levelsTrans.gameObject.SetActive(true);
            int count = levels.Length;
            for(int i=0;i<count;i++)
            {
                if(i<level)
                {
                    levels[i].SetActive(true);
                    // Centers the stars 54 units apart: for level 3 the x positions are -54, 0 and
                    // 54.
                    levels[i].transform.localPosition = new Vector3((i - (level-1) / 2f)*54, 0, 0);
                }
                else
                {
                    levels[i].SetActive(false);
                }
            }
        }
        else
        {
            levelsTrans.gameObject.SetActive(false);
        }
    }

    public void OnClose()
    {
        Object.Destroy(this.pet);
        UIManager.instance.HidePanel(GetPetTipUI.Name);
    }
}
