/*
 * Fills a star reward cell: item 2001 shows the dedicated EXP icon with +count, and any other item
 * shows its sprite at max scale 85 with ×count.
 */
using UnityEngine;

public class StarRewardItem : MonoBehaviour
{

    public UISprite Icon;
    public UILabel Count;
    public GameObject EXPIcon;
    public void Show(Item starReward)
    {
        if(starReward.itemId == 2001)
        {
            EXPIcon.SetActive(true);
            Icon.gameObject.SetActive(false);
            Count.text = "+" + starReward.Count;
        }
        else
        {
            EXPIcon.SetActive(false);
            Icon.gameObject.SetActive(true);
            Icon.spriteName = starReward.spriteName;
            Icon.SetMaxScale(85);
            Count.text = "×" + starReward.Count;
        }
    }
}
