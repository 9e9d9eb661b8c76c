/*
 * Holds one exchange's item, debris item, count and repeat flag.
 */
using UnityEngine;

public class ExchangeModel
{
    public Item exchangeItem;
    public Item debrisItem;
    public int exchangeNum;
    public bool isExchangeAgain;
}
