/*
 * Fills a row of numbered child sprites to show a count: the first life children get the full
 * sprite and the rest get the empty one, found by name as heart1, heart2… or 1, 2….
 */
using UnityEngine;

public class Hearts : MonoBehaviour
{
    /// <summary>
    /// For example, life 2 with three children fills heart1 and heart2 and empties heart3. Each
    /// index up to childCount needs a child of that name.
    /// </summary>
    public void UpdateHearts(int life)
    {
        gameObject.SetActive(true);
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform trans = transform.FindChild("heart" + (i + 1));
            trans.GetComponent<UISprite>().spriteName = i < life ? "yx_xuetiaolanse" : "yx_xuetiaokongdi";
        }
    }

    private void HideAll ()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void UpdateStarts(int life)
    {
        gameObject.SetActive(true);
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform trans = transform.FindChild((i + 1)+"");
            trans.GetComponent<UISprite>().spriteName = i < life ? "guanqia_star1" : "guanqia_star2";
        }
    }
}
