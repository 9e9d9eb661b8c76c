/*
 * Fills a reward cell from an Item: ids 31 to 35 take PetAtlas and all others MainAtlas, id 1 gets
 * the fixed sprite shop_cash2, ids 100 to 106 get max scale 90 instead of 70, and the count shows
 * as ×N.
 */
using UnityEngine;

public class ChestGiftItem : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Count;
    public UIAtlas MainAtlas;
    public UIAtlas PetAtlas;
    public void Show(Item item)
    {
        Icon.atlas = (item.itemId>=31 && item.itemId<=35) ? PetAtlas : MainAtlas;
        if(item.itemId == 1)
        {
            Icon.spriteName = "shop_cash2";
        }
        else
        {
            Icon.spriteName = item.spriteName;
        }
        int maxScale = (item.itemId >= 100 && item.itemId <= 106)? 90:70;
        Icon.SetMaxScale(maxScale);
        Count.text = "×" + item.Count;
    }
}
