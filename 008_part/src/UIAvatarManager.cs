/*
 * Keeps the avatar table read from the avatarCfg config, both as an id lookup and as an ordered
 * list. The static constructor loads it on first use, and an update notice for that config reloads
 * it, so Initialize only needs to trigger that first load.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIAvatarManager {

    static Dictionary<int, AvatarItem> avatars;

    static List<AvatarItem> avatarItems;

    static AvatarItem EmptyAvatar;

    static UIAvatarManager() {
        avatars = new Dictionary<int, AvatarItem>();
        avatarItems = new List<AvatarItem>();
        EmptyAvatar = new AvatarItem {
            id = -1,
            spriteName = ""
        };

        LoadCfg();
    }

    private const string AvatarCfgName = "avatarCfg";

    private static void LoadCfg() {
        var cfgs = new List<AvatarItem>();
        FileUtil.loadConfig(AvatarCfgName, ref cfgs, OnCfgUpdate, false);

        // An empty or missing config keeps the current table; a repeated id makes Dictionary.Add
        // throw.
        if (cfgs != null && cfgs.Count > 0) {
            var size = cfgs.Count;
            avatars.Clear();
            avatarItems.Clear();
            for (int i = 0; i < size; i++) {
                avatars.Add(cfgs[i].id, cfgs[i]);
                avatarItems.Add(cfgs[i]);
            }
        }
    }

    private static void OnCfgUpdate(string cfgName) {
        if (cfgName == AvatarCfgName) {
            LoadCfg();
        }
    }
    

    public static void Initialize() {
    }

    public static AvatarItem GetAvatar(int avatarId) {
        if (avatars.ContainsKey(avatarId)) {
            return avatars[avatarId];
        }

        // Unknown ids get a placeholder with id -1 and an empty sprite name instead of null.
        return EmptyAvatar;
    }

    public static List<AvatarItem> GetAllAvatars() {
        return avatarItems;
    }

    public static int GetRandomAvatarId() {
        // Picks a key from 1 to Count, so ids must run from 1 to Count without gaps.
        return avatars[Random.Range(1, avatars.Count + 1)].id;
    }

    public static void CreateDefaultAvatarCfg() {
        var listCfg = new List<AvatarItem>();
        listCfg.Add(new AvatarItem());
        listCfg.Add(new AvatarItem());
        listCfg.Add(new AvatarItem());
        FileUtil.writeConfigToFile(AvatarCfgName, listCfg);
    }
}


[System.Serializable]
public class AvatarItem {
    public int id = 0;
    public string spriteName = "";
}
