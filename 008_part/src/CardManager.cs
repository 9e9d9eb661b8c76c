/*
 * Initilize loads the card pool and parses each card; it must run before any draw. Cards are then
 * drawn by weighted chance without repeats.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 翻牌奖励 (CardChooseUI): 卡池来自Resources/config/CardConfig，按每张卡的概率抽取
/// </summary>
public static class CardManager {

    const string CfgName = "CardConfig";

    static List<CardItem> cards = new List<CardItem>();

    public static void Initilize() {
        FileUtil.loadConfig(CfgName, ref cards, null, false);
        foreach (CardItem card in cards) {
            card.Parse();
        }
    }

    public static CardItem GetRandomCard() {
        return GetRandomCard(1, new List<int>())[0];
    }

    /// <summary>
    /// 抽取count张不同的卡，不含except中的id
    /// </summary>
    public static List<CardItem> GetRandomCard(int count, List<int> except) {
        List<CardItem> pool = cards.FindAll(c => !except.Contains(c.id));
        List<CardItem> result = new List<CardItem>();
        while (result.Count < count && pool.Count > 0) {
            float total = 0f;
            foreach (CardItem c in pool) {
                total += c.rate;
            }
            // Walks the pool subtracting each rate until r falls inside one, and the last card
            // catches an r equal to total. Example: with rates 1 and 3, an r of 2.5 skips the
            // first card and picks the second.
            float r = Random.Range(0f, total);
            int i = 0;
            while (i < pool.Count - 1 && r >= pool[i].rate) {
                r -= pool[i].rate;
                i++;
            }
            result.Add(pool[i]);
            // Removal prevents repeats; if the pool runs out, fewer than count cards are returned.
            pool.RemoveAt(i);
        }
        return result;
    }
}
