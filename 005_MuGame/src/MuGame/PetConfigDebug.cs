/*
 * Editor helpers for pet config, along with serializable food, buff and level records whose field
 * initializers supply defaults.
 */
using UnityEngine;

namespace MuGame
{
    public class PetConfigDebug : MonoBehaviour
    {
        [ContextMenu("生成默认宠物配置文件")]
        public void CreateDeafultPetConfig()
        {
        }

        [ContextMenu("生成默认食物配置文件")]
        public void CreateDefaultPetFood()
        {
            PetFood[] foods = PetManager.SharedPetManager().m_PetConfigs.m_PetFoodArr;
            // Writes the pet food array currently loaded in PetManager to the file name
            // "tmp_pet_config".
            FileUtil.writeConfigToFile<PetFood[]>("tmp_pet_config", foods, false);
        }
    }

    [System.Serializable]
    public class PetFood
    {
        public int m_FoodId
        {
            get
            {
                // Derived from the item id: the default item 71 gives food id 0, and 73 would give
                // 2.
                return this.m_ItemId - 71;
            }
        }

        public int m_Exp = 100;

        public string m_priceLess = "10_12";
        public string m_priceMore = "50_13";
        public int m_ItemId = 71;
    }

    [System.Serializable]
    public class PetBuff
    {
        public int m_Id = 0;

        public string m_Description = "金币获取增加";

        public float m_InitBonus = 0.05f;

        public float m_BonusIncrement = 0.005f;
    }

    [System.Serializable]
    public class PetLevel
    {
        public int levelId;

        public int upgradeCount;

        public string upgradePriceId;

        /// <summary>
        /// Subtracted from a skill's initial cooldown in PetAttribute.GetSkillCD.
        /// </summary>
        public float cdBuff;

        public int petQuality;
    }
}
