/*
 * Drives the pet evolution panel for the pet currently selected in PetManager. Each refresh runs
 * in a fixed order: InitData reloads the pet's attributes, its next evolution data and its item,
 * then InitModel rebuilds the two 3D models, then InitUI fills the stars, skill text and fragment
 * progress. Normal evolution goes straight through PetManager and opens a tip panel when it fails.
 * Super evolution first waits for a payment callback. Fragment count changes only redraw the
 * progress section.
 */
using MuGame;
using UnityEngine;

public class EvolveUI : MonoBehaviour
{
    public static string name = "EvolvePanel";

    /// <summary>
    /// Re-read from PetManager's selected pet on every InitData and InitModel, so it follows the
    /// current selection rather than a value fixed when the panel opened.
    /// </summary>
    private int petId;

    private EvoResult evoResult;

    private PetAttribute petAttribute;

    private PetEvolutionData petEvolutionData;

    private Item petItem;

    public GameObject nowModel;

    public GameObject nextModel;

    public GameObject nextLevelObject;

    public GameObject maxLevelSprite;

    public UISprite petNum;

    public UISprite[] nowQuality;

    public UISprite[] nextQuality;

    public Transform nowPetPosition;

    public Transform nextPetPosition;

    public UILabel evolveProcess;

    public UILabel crurSkillInfo;

    public UILabel nextSkillInfo;

    public UISprite petAvatar;
    public UISprite petNameSpriteNow;
    public UISprite petNameSpriteNext;

    /// <summary>
    /// Indexed by evolution level: level n uses entry n-1 for the current name sprite and entry n
    /// for the next one, so only levels 1 to 5 have a sprite.
    /// </summary>
    private string[] petSpriteName = new string[] {
        "cw_jinhuabaidi",
        "cw_jinhualandi",
        "cw_jinhualvdi",
        "cw_jinhuazidi",
        "cw_jinhuachengdi"
    };

    public UILabel nameLabel1;
    public UILabel nameLabel2;

    /// <summary>
    /// Set each time the panel is enabled, so it points at the most recently shown instance.
    /// </summary>
    public static EvolveUI instance;

    void Awake()
    {
        // Registered in Awake and removed in OnDestroy, so fragment updates are still received
        // while the panel is hidden but not destroyed.
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnFragmentAddEvent);
    }

    void OnEnable()
    {
        instance = this;
        // InitData has to run first because InitModel and InitUI read petAttribute and
        // petEvolutionData.
        InitData();
        InitModel();
        InitUI();
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnFragmentAddEvent);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(name);
        // DontRequireReceiver lets this call succeed even if the check-pet panel has no Refresh
        // method.
        if (UIManager.instance.GetPanel(CheckPetUI.Name) != null)
            UIManager.instance.GetPanel(CheckPetUI.Name).SendMessage("Refresh", SendMessageOptions.DontRequireReceiver);
    }

	public void OnEvolve()
	{
		InitData();
		Item item = PetManager.SharedPetManager().GetPetItem(this.petId);
        dealEvole();
	}

    private void dealEvole()
    {
        Item item = PetManager.SharedPetManager().GetPetItem(this.petId);
        // Asks PetManager to evolve in normal mode; the result chooses between two failure tips
        // and a success path.
        evoResult = PetManager.SharedPetManager().PetEvolve(petId, EvoMode.Normal);
        if (evoResult == EvoResult.InsufficientPet)
        {
            // Not enough pieces: the tip shows the fragment count required for the next level.
            EvolveTipUI.Show(EvoleType.Evolue_Suipian, petEvolutionData.m_RequiredCount, petId);
        }
        else if (evoResult == EvoResult.NonQualified)
        {
            if (petEvolutionData != null)
                EvolveTipUI.Show(EvoleType.Evolue_Level, petEvolutionData.m_RequiredLevel, petId);
        }
        else
        {
            // On success a consume log is sent with the pet item's id, and then the whole panel is
            // rebuilt.
            AldeniaManager.instance.logSender.sendConsumeLog(1, item.itemId);
            Refresh();
        }
    }

    public void OnSuperEvolve()
    {
        Item item = PetManager.SharedPetManager().GetPetItem(this.petId);
        // The evolution only happens in DealSuperEvolve, after the payment reports its result.
        PaymentManager.instance.StartOneUpgrade(-1, item.itemId, DealSuperEvolve);
    }

    public void DealSuperEvolve(bool result, int param1, int param2)
    {
        if(result)
        {
            // Evolves the pet straight to its maximum level; nothing happens if the payment
            // failed.
            evoResult = PetManager.SharedPetManager().PetEvolveToMax(petId);
            Refresh();
        }
    }

    public void Refresh()
    {
        InitData();
        InitModel();
        InitUI();
    }

    private void InitModel()
    {
        // The old models are destroyed before new ones are requested, so repeated refreshes do not
        // pile up models.
        Object.Destroy(this.nowModel);
        Object.Destroy(this.nextModel);
        this.petId = PetManager.SharedPetManager().GetSelectedPetId();
        this.petAttribute = PetManager.SharedPetManager().GetPetAttribute(this.petId);
        this.nowModel = PetModelManager.SharedPetModelManager().GetUIPetModel(this.petId);
        // Two separate models are built from the same pet id; the second one is switched to its
        // next-stage look below.
        this.nextModel = PetModelManager.SharedPetModelManager().GetUIPetModel(this.petId);
        // Only nowModel is checked; the next model is placed only when the current one exists.
        if (this.nowModel)
        {
            this.nowModel.transform.parent = this.nowPetPosition;
            this.nowModel.transform.localPosition = Vector3.zero;
            this.nowModel.transform.localRotation = Quaternion.identity;
            this.nowModel.transform.localScale = new Vector3(1f, 1f, 1f);
            this.nextModel.GetComponent<PetModelCtrl>().ShowNextModel();
            this.nextModel.transform.parent = this.nextPetPosition;
            this.nextModel.transform.localPosition = Vector3.zero;
            this.nextModel.transform.localRotation = Quaternion.identity;
            this.nextModel.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    private void InitData()
    {
        this.petId = PetManager.SharedPetManager().GetSelectedPetId();
        this.petAttribute = PetManager.SharedPetManager().GetPetAttribute(this.petId);
        this.petEvolutionData = PetManager.SharedPetManager().GetNextPetEvoData(this.petId, this.petAttribute.m_EvoLevel);
        // The item is looked up by the pet id plus a fixed offset of 31; its name fills both name
        // labels.
        this.petItem = PetManager.SharedPetManager().GetItemById(this.petId + 31);
    }

    private void InitUI()
    {
        Debug.Log("NOW LEVEL " + this.petAttribute.m_EvoLevel + " petAttribute.m_Config.m_MaxEvoLevel " + this.petAttribute.m_Config.m_MaxEvoLevel);
        InitLevelNormalUI();
        InitLevelMaxUI();
    }

    public void AddPetNum()
    {
        PetAttribute petattr = PetManager.SharedPetManager().GetPetAttribute(this.petId);
        this.Refresh();
    }

    private void InitLevelNormalUI()
    {
        // Star rule: for evolution level 2 with five stars, indexes 0 and 1 are full in both rows.
        // Index 2 is empty now and full in the next row, if it does not exceed m_MaxLevel. Indexes
        // 3 and 4 are empty in both rows.
        for (int i = 0; i < this.nowQuality.Length; i++)
        {
            if (i < this.petAttribute.m_EvoLevel)
            {
                this.nowQuality[i].spriteName = "sj_shixing";
                this.nextQuality[i].spriteName = "sj_shixing";
            }
            else if (i < this.petAttribute.m_EvoLevel + 1 && i <= this.petAttribute.m_Config.m_MaxLevel)
            {
                this.nowQuality[i].spriteName = "sj_kongxing";
                this.nextQuality[i].spriteName = "sj_shixing";
            }
            else
            {
                this.nowQuality[i].spriteName = "sj_kongxing";
                this.nextQuality[i].spriteName = "sj_kongxing";
            }
        }

        this.petAvatar.spriteName = ItemManager.instance.GetItem((ItemID)this.petAttribute.m_Config.upgradeFragmentId).spriteName;
        this.petNameSpriteNow.spriteName = petSpriteName[this.petAttribute.m_EvoLevel - 1];
        // The text is built from the buff description, the bonus as a percentage, the skill name,
        // and the cooldown for the current evolution level in seconds.
        this.crurSkillInfo.text = this.petAttribute.GetBuffDescription() + 
                    (this.petAttribute.GetBuffBonus(this.petAttribute.m_EvoLevel) * 100f) + "%\n" 
                    + petAttribute.GetSkillDescription() + "\n冷却时间"
                    + (this.petAttribute.GetSkillCD(this.petAttribute.m_EvoLevel)) + "秒";
        this.nameLabel1.text = this.nameLabel2.text = this.petItem.name;
    }

    private void InitLevelMaxUI()
    {
        // At or above the configured maximum evolution level, the next-level section is hidden and
        // the max-level sprite is shown instead.
        if (this.petAttribute.m_EvoLevel >= this.petAttribute.m_Config.m_MaxEvoLevel)
        {
            this.nextLevelObject.SetActive(false);
            this.maxLevelSprite.SetActive(true);
        }
        else
        {
            this.nextLevelObject.SetActive(true);
            this.maxLevelSprite.SetActive(false);
            this.evolveProcess.text = ItemManager.instance.GetItem((ItemID)this.petAttribute.m_Config.upgradeFragmentId).Count
                + "/" + this.petEvolutionData.m_RequiredCount;
            this.petNum.gameObject.SetActive(true);
            // Adding 0f forces float division, so 3 fragments of 10 required gives a fill of 0.3
            // rather than 0.
            this.petNum.fillAmount = ItemManager.instance.GetItem((ItemID)this.petAttribute.m_Config.upgradeFragmentId).Count
                / (this.petEvolutionData.m_RequiredCount + 0f);
            this.petNameSpriteNext.spriteName = petSpriteName[this.petAttribute.m_EvoLevel];
            this.nextSkillInfo.text = this.petAttribute.GetBuffDescription() +
                    (this.petAttribute.GetBuffBonus(this.petAttribute.m_EvoLevel + 1) * 100f) + "%\n"
                    + petAttribute.GetSkillDescription() + "\n冷却时间"
                    + (this.petAttribute.GetSkillCD(this.petAttribute.m_EvoLevel + 1)) + "秒";
        }
    }

    /// <summary>
    /// Reacts to any item count change but redraws only when the changed item is tagged as a
    /// fragment, and then only the progress section.
    /// </summary>
    public void OnFragmentAddEvent(object sender, GameEvent evt)
    {
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        ItemID itemid = e.itemId;
        Item item = ItemManager.instance.GetItem(itemid);
        if(item.tag == "fragment")
        {
            this.InitLevelMaxUI();
        }
    }
}
