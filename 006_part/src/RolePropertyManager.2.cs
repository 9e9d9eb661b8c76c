/*
 * Keeps a list of per-role property configs and looks them up by role id, reading experience and
 * role level from role 100. A static instance is set in Awake. Initialize loads the list through
 * FileUtil and hands over a callback that reloads it when that config is reported. A one-key
 * upgrade pays a gold total with item 2, or asks PaymentManager to buy the shortfall and retries.
 * Once paid, a coroutine raises each unlocked property level step by step. EndOneKey stops that
 * coroutine and applies the remaining steps at once. A context-menu command writes a generated
 * config under the same name that Initialize loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class RolePropertyManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it holds whichever instance awoke last.
    /// </summary>
    public static RolePropertyManager instance;

    public List<RolePropertyConfig> roleProConfigs = new List<RolePropertyConfig>();

    void Awake()
    {
        instance = this;

    }

    public void Initialize()
    {
        FileUtil.loadConfig<List<RolePropertyConfig>>("RolePropertysConfig", ref roleProConfigs, OnCfgUpdateResult, false);
    }

    /// <summary>
    /// Only a report for this config's name triggers a reload.
    /// </summary>
    void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == "RolePropertysConfig")
        {
            Initialize();
        }
    }

    /// <summary>
    /// Linear search where the first matching roleId wins. A missing id logs an error and yields
    /// null. Callers in this class use the result directly, so the id must exist.
    /// </summary>
    public RolePropertyConfig GetRoleProperty(int roleId)
    {

        for (int i = 0; i < roleProConfigs.Count; ++i)
            if (roleProConfigs[i].roleId == roleId)
                return roleProConfigs[i];
        Debug.LogError("can not find property " + roleId);
        return null;
    }

    /// <summary>
    /// Experience is kept only on role 100's config, whatever role is being upgraded.
    /// </summary>
    public void AddExerperience(int exNum)
    {
        GetRoleProperty(100).AddExperence(exNum);
    }


    int buyRoleId = -1;
    int buyPropertyId = -1;
    PayPos buyProperPayPos = PayPos.MAX;
    public int GetRoleLevel()
    {
        return GetRoleProperty(100).GetRoleLevel();
    }



    public int GetExperence()
    {
        return GetRoleProperty(100).Experience;
    }

    public bool IsRolePropertyMaxLevel(int roleId)
    {
        return GetRoleProperty(roleId).IsAllPropertyMaxLevel();
    }

    /// <summary>
    /// The arguments are not read. The work is done by RolePropertyPrefab.instance.OnUpgrade.
    /// </summary>
    public void UpgradeProperty(int roleId, int propertyId, PayPos pos)
    {
        RolePropertyPrefab.instance.OnUpgrade();

    }

    /// <summary>
    /// Retries the upgrade only when the currency purchase reports success.
    /// </summary>
    public void OnLackOfCurrency(bool result, int cid, int num)
    {
        if (result)
        {
            UpgradeProperty(buyRoleId, buyPropertyId, buyProperPayPos);
        }
    }

    public List<int> GetUnmaxProperty(int roleId)
    {
        return GetRoleProperty(roleId).GetUnMaxProperty();

    }

    /// <summary>
    /// With a parent given, the copy gets unit scale and zero local position and rotation, so it
    /// sits at the parent's origin.
    /// </summary>
    public GameObject GetRolePropertyPrefab(Transform parentPos = null)
    {
        GameObject go = Resources.Load("UI/RolePropertyPrefab") as GameObject;
        var goNew = UnityEngine.Object.Instantiate(go);
        if (parentPos != null)
        {
            goNew.transform.parent = parentPos;
            goNew.transform.localScale = Vector3.one;
            goNew.transform.localPosition = Vector3.zero;
            goNew.transform.localRotation = Quaternion.identity;
        }
        return goNew;
    }
    bool isOneKey = false;
    int oneKeyRoleId = 0;
    /// <summary>
    /// Returns false while a one-key run is active or when the price is not positive. Otherwise it
    /// returns true, even when only a purchase was started.
    /// </summary>
    public bool OnekeyUpgradeProperty(int roleId, PayPos pos)
    {
        if (isOneKey)
            return false;

        int level = GetRoleLevel();
        var roleProp = GetRoleProperty(roleId);
        LogSender.SaveIntentPayInfo(PayReason.UpgradeRolePropPay, (int)ModId.RolePro, level, roleId, pos, "");
        // The cast truncates toward zero. For example, 999 * 0.5 = 499.5 becomes 499.
        int totalgold = (int)((roleProp.GetOneKeyUpgradePrice() * roleProp.GetOneKeyDisCount()) );
        if (totalgold <= 0)
            return false;

        // Starting the coroutine by name lets EndOneKey stop it by the same string.
        if (ItemManager.instance.UseItem(2, totalgold))
        {
            this.StartCoroutine("SetOneKeyLevel",roleId);

        }
        else
        {
            int num = totalgold;
            // The requested quantity is capped. For example, a 730000 total requests 500000, and
            // on success the retry checks the price and payment again.
            if (num >= 500000)
            {
                num = 500000;
            }
            PaymentManager.instance.StartBuyItem(-1, 2, num, delegate(bool result, int param1, int param2)
            {
                if (result)
                {
                    OnekeyUpgradeProperty(roleId, pos);
                }
            });
        }
        return true;
    }

    /// <summary>
    /// For each of the five property indices unlocked at the current role level, the loop steps the
    /// property level from its current value + 1 up to the role level. Each step adds price.Count *
    /// upgradeCount to fight value. Example: role level 7 with a property at 4 gives steps 5, 6 and
    /// 7, about 1.14 s in all with the 0.38 s waits.
    /// </summary>
    IEnumerator SetOneKeyLevel(int roleId)
    {
        // The flag blocks new one-key runs, and the stored role id tells EndOneKey which config to
        // finish.
        isOneKey = true;
        oneKeyRoleId = roleId;
        int level = GetRoleLevel();
        var roleProp = GetRoleProperty(roleId);
        for (int i = 0; i < 5; ++i)
        {
            // GetRoleProperty(i, -1) is used only to read the unlock level, and locked properties
            // are skipped.
            if (level < roleProp.GetRoleProperty(i, -1).unlockLevel)
                continue;
            int prolevel = roleProp.GetPropertyLevel(i);
            for (int p = prolevel + 1; p <= level; ++p)
            {
                RoleProperty rp = roleProp.GetRoleProperty(i, p);
                Item price = rp.GetPriceItem();
                roleProp.AddFightValue(price.Count * rp.upgradeCount);
                roleProp.SetPropertyLevel(i, p);

                yield return new WaitForSeconds(0.38f);

            }
        }
        isOneKey = false;

    }

    /// <summary>
    /// Runs the same loop as the coroutine without waits. It starts each property from its current
    /// level, so steps the coroutine already applied are not added twice.
    /// </summary>
    public void EndOneKey()
    {

        if (!isOneKey)
            return;

        this.StopCoroutine("SetOneKeyLevel");

        int level = GetRoleLevel();
        var roleProp = GetRoleProperty(oneKeyRoleId);
        for (int i = 0; i < 5; ++i)
        {
            if (level < roleProp.GetRoleProperty(i, -1).unlockLevel)
                continue;
            int prolevel = roleProp.GetPropertyLevel(i);
            for (int p = prolevel + 1; p <= level; ++p)
            {
                RoleProperty rp = roleProp.GetRoleProperty(i, p);
                Item price = rp.GetPriceItem();
                roleProp.AddFightValue(price.Count * rp.upgradeCount);
                roleProp.SetPropertyLevel(i, p);
            }
        }
        isOneKey = false;

    }


    //创建配置文件
    [ContextMenu("创建人物属性配置文件")]
    public void CreateRolePropertyConfig()
    {
        // Generates roles 100 to 105, each with 30 levels. For k = 0 the values are attack 100,
        // critRate 0.07 and experence 1000. For k = 29 they are attack 129, critRate 0.215 and
        // experence 3900.
        List<RolePropertyConfig> configs = new List<RolePropertyConfig>();

        for (int i = 0; i < 6; ++i)
        {
            RolePropertyConfig config = new RolePropertyConfig();
            config.roleId = 100 + i;
            List<LevelPropertyConfig> levelConfigs = new List<LevelPropertyConfig>();
            for (int k = 0; k < 30; ++k)
            {
                LevelPropertyConfig lpConfig = new LevelPropertyConfig();
                lpConfig.level = k + 1;
                lpConfig.attackValue = k + 100;
                // The price strings take the form "2_" + (k + 1) * 100, for example "2_100" for k
                // = 0 and "2_3000" for k = 29.
                lpConfig.attackPrice = 2 + "_" + ((k + 1) * 100);
                lpConfig.coinAddition = k * 0.005f + 0.1f;
                lpConfig.coinAdditionPrice = 2 + "_" + ((k + 1) * 100);
                lpConfig.critDemage = k * 0.01f +2;
                lpConfig.critDemagePrice = 2 + "_" + ((k + 1) * 100);
                lpConfig.critRate = k * 0.005f + 0.07f;
                lpConfig.critRatePrice = 2 + "_" + ((k + 1) * 100);
                lpConfig.experence = k * 100 + 1000;
                lpConfig.propDuration = k * 0.002f + 0.08f;
                lpConfig.propDurationPrice = 2 + "_" + ((k + 1) * 100);
                // Integer division gives 1 for k 0–9, 2 for k 10–19 and 3 for k 20–29.
                lpConfig.upgradeCount = 1 + k / 10;

                levelConfigs.Add(lpConfig);

            }
            config.pConfigs = levelConfigs;
            PropertyUnlockLevel pul = new PropertyUnlockLevel();
            pul.attackUnlockLevel = 0;
            pul.coinAdditionUnlockLevel = 10;
            pul.critDemageUnlockLevel = 5;
            pul.critRateUnlockLevel = 5;
            pul.propDuratuonUnlockLevel = 20;
            config.unLevel = pul;
            configs.Add(config);
        }



        FileUtil.writeConfigToFile("RolePropertysConfig", configs, false);
    }



}
