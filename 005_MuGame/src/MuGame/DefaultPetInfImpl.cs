/*
 * Holds a fallback PetInf and the per-pet state class PetAttribute. The fallback logs warnings or
 * does nothing and returns empty or zero values. PetAttribute loads its experience, age, boat flag
 * and evolution level from PlayerUtils, using keys that end with the pet id, and writes them back
 * in Save. Its level lives in the pet's item in ItemManager, and its upgrade count has its own
 * stored key. Feeding uses up a priced item, buys the item when it is short and retries, and rolls
 * the upgrade count over into a level. Evolution goes through PayTools callbacks that raise the
 * evolution level by one, fire the upgrade event and save.
 */
using System;
using MuGame;

namespace MuGame
{
    public class DefaultPetInfImpl : PetInf
    {
        public void AddCoin()
        {
            UnityEngine.Debug.LogWarning("默认实现添加金币");
        }

        public void AddDiamond()
        {
            UnityEngine.Debug.LogWarning("默认实现添加钻石");
        }

        /// <summary>
        /// callBack is never invoked here, so a caller waiting on it gets no result from this
        /// implementation.
        /// </summary>
        public void StartPay(PetPayReason reason, int itemId, int num, CallBack_Void callBack)
        {
            UnityEngine.Debug.LogWarning("默认实现计费");
        }

        public string GetSkillName(int petId)
        {
            UnityEngine.Debug.LogWarning("默认实现");
            return "";
        }

        public float GetSkillCDTime(int petid, int evoLevel)
        {
            UnityEngine.Debug.LogWarning("默认实现");
            return 0;
        }

        public void ShowNoticeUI(string message, int itemId, int depth)
        { }

        public void PlayTenChouStart()
        { }

        public void PlayDanChouEnd()
        { }

        public void PlaySelectPet(int petId)
        {
        }
    }

    /// <summary>
    /// Per-pet runtime state built from a PetConfig; level tables come from the config's
    /// comma-separated strings.
    /// </summary>
    public class PetAttribute
    {
        public PetConfig m_Config;

        public PetBuff m_PetBuff;

        public PetSkill m_PetSkill;

        public int[] levelIds;

        public int m_EvoLevel;

        /// <summary>
        /// Not stored in this class: the getter reads the pet item's level, and the setter upgrades
        /// that item through ItemManager.
        /// </summary>
        public int Level
        {
            get
            {
                return PetManager.SharedPetManager().GetPetItem(this.m_Config.m_PetId).Level;
            }
            set
            {
                ItemManager.instance.UpgradeItemTo(PetManager.SharedPetManager().GetPetItem(this.m_Config.m_PetId).itemId, value);
            }
        }

        public int m_Exp;

        public int m_Age = 0;

        public bool m_IsOnBoat;

        public PetAttribute(PetConfig config)
        {
            this.m_Config = config;
            this.m_PetBuff = PetManager.SharedPetManager().GetPetBuff(config.m_PetId);
            this.m_PetSkill = PetManager.SharedPetManager().GetPetSkill(config.m_PetId);
            this.m_Exp = PlayerUtils.GetInt("PetAttribute.m_Exp" + config.m_PetId, 0);
            this.m_Age = PlayerUtils.GetInt("PetAttribute.m_Age" + config.m_PetId, 0);
            this.m_IsOnBoat = PlayerUtils.GetInt("PetAttribute.m_IsOnBoat" + config.m_PetId, 0) == 1;
            // Evolution level defaults to 1 and the other values to 0; the boat flag is stored as
            // 1 or 0.
            this.m_EvoLevel = PlayerUtils.GetInt("PetAttribute.m_EvoLevel" + config.m_PetId, 1);
        }

        public float GetBuffBonus(int evoLevel)
        {
            // Linear in evolution level: with the default buff (0.05, 0.005), level 3 gives 0.05 +
            // 2 × 0.005 = 0.06.
            return this.m_PetBuff.m_InitBonus + (evoLevel - 1) * this.m_PetBuff.m_BonusIncrement;
        }

        public string GetBuffDescription()
        {
            return this.m_PetBuff.m_Description;
        }

        /// <summary>
        /// Passing -1 uses the current Level. The cooldown is the skill's initial CD minus the
        /// cdBuff of the matching PetLevel entry.
        /// </summary>
        public float GetSkillCD(int petlevel = -1)
        {
            if (petlevel == -1)
            {
                petlevel = this.Level;
            }

            PetLevel petLv = this.GetPetLevel(petlevel);
            return this.m_PetSkill.m_InitCD - petLv.cdBuff;
        }

        public string GetSkillDescription()
        {
            return PetManager.SharedPetManager().mPetInf.GetSkillName(this.m_Config.m_SkillId);
        }

        public int GetMaxLevel()
        {
            // Counts comma-separated entries, so "4,5,6" gives 3; an empty string still splits
            // into one entry and gives 1.
            string[] strs = this.m_Config.levelIds.Split(',');
            return strs.Length;
        }

        public int GetMaxEvoLevel()
        {
            string[] strs = this.m_Config.m_EvolutionByLevel.Split(',');
            // One more than the number of entries, because entry n-1 holds the target level for
            // evolution level n; "10,20" gives 3.
            return strs.Length + 1;
        }

        public PetLevel GetNowPetLevel()
        {
            return this.GetPetLevel(Level);
        }

        public PetLevel GetNextPetLevel()
        {
            return this.GetPetLevel(this.Level + 1);
        }

        /// <summary>
        /// petlevel is 1-based. Ids are parsed lazily on first use, and a level beyond the list
        /// throws IndexOutOfRangeException.
        /// </summary>
        private PetLevel GetPetLevel(int petlevel)
        {
            if (this.levelIds == null)
            {
                this.LoadLevelIds();
            }
            return PetManager.SharedPetManager().GetPetLevls(this.levelIds[petlevel - 1]);
        }

        private void LoadLevelIds()
        {
            string[] strlevelIds = this.m_Config.levelIds.Split(',');
            this.levelIds = new int[strlevelIds.Length];
            for (int index = 0; index < this.levelIds.Length; ++index)
            {
                // int.Parse throws FormatException if any entry is not a number.
                this.levelIds[index] = int.Parse(strlevelIds[index]);
            }
        }

        public void OnBuyUpgradeCount()
        {
            PetLevel nowPetLevelInfo = this.GetNowPetLevel();
            Item pologItem = this.GetPetUpgradeItem();
            {
                //如果进化材料充足，直接升级材料被消耗
                if (ItemManager.instance.UseItem(pologItem.itemId, pologItem.Count))
                {
                    if(pologItem.itemId == 1)
                    {
                        ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.PetFeed10);
                    }
                    AddUpgradeCount();
                    ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.PetUpgrade);
                }
                else//不足提示购买
                {
                    if (pologItem.itemId == 2)//金币购买金币不充足
                    {
                        // For item id 2, the purchase amount is rounded up to a tier: needing
                        // 25000 buys 60000, and anything over 150000 buys 500000.
                        if (pologItem.Count <= 10000)
                        {
                            pologItem.Count = 10000;
                        }
                        else if (pologItem.Count <= 60000)
                        {
                            pologItem.Count = 60000;
                        }
                        else if (pologItem.Count <= 150000)
                        {
                            pologItem.Count = 150000;
                        }
                        else
                        {
                            pologItem.Count = 500000;
                        }
                    }

                    // On success, LackCurrencyResult calls OnBuyUpgradeCount again, so the feed is
                    // retried with the newly bought amount.
                    PaymentManager.instance.StartBuyItem(-1, pologItem.itemId, pologItem.Count, LackCurrencyResult);
                }
            }
        }

        private void AddUpgradeCount()
        {
            // The limit is read from the current level before the increment: with a limit of 5, a
            // count of 4 becomes 5, rolls to 0, and Level goes up by one.
            int max = this.GetNowPetLevel().upgradeCount;
            ++this.UpgradeCount;
            if (this.UpgradeCount >= max)
            {
                this.UpgradeCount -= max;
                ++this.Level;
            }
            PetUpgradeChangeEvent e = new PetUpgradeChangeEvent(m_Config.m_PetId);
            GameEventDispatcher.dispatcherEvent("PetUpgradeChangeEventTag", e);
            // UpgradeCount and Level persist through their own setters; Save writes the remaining
            // fields.
            Save();
        }

        public void AddEvoLevel(PayPos pos)
        {
            int priceid = this.GetEvoPriceId();
            // The price id comes from the current evolution level, and Level + 1 is passed to
            // PayTools; m_EvoLevel changes only in OnUpgradeResult.
            PayTools.UpgradeItem(this.m_Config.m_PetId, priceid, Level + 1, pos, OnUpgradeResult);
        }

        private void OnUpgradeResult(bool result)
        {
            if (result)
            {
                ++this.m_EvoLevel;
                UpgradeCount = 0;
                PetUpgradeChangeEvent e = new PetUpgradeChangeEvent(m_Config.m_PetId);
                GameEventDispatcher.dispatcherEvent("PetUpgradeChangeEventTag", e);
                Save();
            }
        }

        public int GetEvoPriceId()
        {
            string[] result = this.m_Config.m_StrEvolutionLevelPrice.Split(',');
            // Indexed by evolution level minus one: evolution level 2 reads the second price
            // entry.
            string priceid = result[(this.m_EvoLevel - 1)];
            return int.Parse(priceid);
        }

        public int GetOneKeyEvoPrice()
        {
            string[] result = this.m_Config.m_StrEvolutionPrice.Split(',');
            string priceid = result[m_EvoLevel - 1];
            return int.Parse(priceid);
        }

        public void OneKeyUpgradePet(PayPos pos)
        {
            int priceid = this.GetOneKeyEvoPrice();
            int targetLv = this.GetEvoTargetLevel(m_EvoLevel);
            // The target level comes from m_EvolutionByLevel for the current evolution level; on
            // success, OneKeyUpgradeResult still raises evolution by only one.
            PayTools.UpgradeMaxLevel(this.m_Config.m_PetId, targetLv, priceid, OneKeyUpgradeResult);
        }

        public void OneKeyUpgradeResult(bool result)
        {
            if (result)
            {
                ++this.m_EvoLevel;
                UpgradeCount = 0;
                PetUpgradeChangeEvent e = new PetUpgradeChangeEvent(m_Config.m_PetId);
                GameEventDispatcher.dispatcherEvent("PetUpgradeChangeEventTag", e);
                Save();
            }
        }

        public int GetEvoTargetLevel(int evoLevel)
        {
            string[] result = this.m_Config.m_EvolutionByLevel.Split(',');
            return int.Parse(result[evoLevel - 1]);
        }

        public Item GetChargeCostItem()
        {
            return ItemManager.instance.CloneItem(this.m_Config.buyFragmentId, this.m_Config.priceInFragement);
        }

        /// <summary>
        /// Runs after a purchase; on success it re-enters OnBuyUpgradeCount to spend the bought
        /// items.
        /// </summary>
        private void LackCurrencyResult(bool result, int cid, int num)
        {
            if (result)
            {
                this.OnBuyUpgradeCount();
            }
        }

        public Item GetPetUpgradeItem()
        {
            string priceStr = this.GetNowPetLevel().upgradePriceId;
            // Only the first item parsed from the current level's price string is used as the
            // cost.
            return ConfigAnalyse.ChangeStringToItems(priceStr)[0];
        }

        /// <summary>
        /// Stored under its own key and written immediately on each set, independently of Save.
        /// </summary>
        public int UpgradeCount
        {
            get
            {
                return PlayerUtils.GetInt("UIPetUpgradeCount" + this.m_Config.m_PetId, 0);
            }
            private set
            {
                PlayerUtils.Save("UIPetUpgradeCount" + this.m_Config.m_PetId, value);
            }
        }

        public void Save()
        {
            PlayerUtils.Save("PetAttribute.m_Exp" + this.m_Config.m_PetId, this.m_Exp);
            PlayerUtils.Save("PetAttribute.m_Age" + this.m_Config.m_PetId, this.m_Age);
            PlayerUtils.Save("PetAttribute.m_IsOnBoat" + this.m_Config.m_PetId, this.m_IsOnBoat ? 1 : 0);
            PlayerUtils.Save("PetAttribute.m_EvoLevel" + this.m_Config.m_PetId, this.m_EvoLevel);
            // Flushes PlayerPrefs so the four values written above are committed.
            UnityEngine.PlayerPrefs.Save();
        }
    }
}
