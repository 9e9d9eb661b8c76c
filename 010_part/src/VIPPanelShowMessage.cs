/*
 * Flattens one VipLevelMessage into the fields the showcase panel reads. The two lists are the
 * config object's own lists. time becomes a day-count label, or a fixed lifetime label when it is
 * zero or less.
 */
using System.Collections.Generic;
using UnityEngine;

public class VIPPanelShowMessage {
    public int levelID;
    public int modelId;
    public string levelName;
    public List<Item> dailyRewards;
    public List<string> showMessages;
    public string time;
    public string iconName;
    public string vipNameSpriteName;
    public string adPriceSpriteName;

    public VIPPanelShowMessage(VipLevelMessage message) {
        levelID = message.level;
        modelId = message.rewardPackageModelId;
        levelName = message.name;

        dailyRewards = message.getVipProps();
        showMessages = message.getVipShowAttrs();

        time = message.time > 0 ? message.time + "天" : "终身";
        iconName = message.IconName;
        vipNameSpriteName = message.vipNameSpriteName;
        adPriceSpriteName = message.adPriceSpriteName;
    }
}
