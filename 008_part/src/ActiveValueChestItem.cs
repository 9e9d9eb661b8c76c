/*
 * A chest slot on the activity-value panel. It switches its particle and tip icon on and off
 * together, and tints its background and icon gray when disabled.
 */
using UnityEngine;

public class ActiveValueChestItem : MonoBehaviour
{
    public int ChestId;
    public GameObject GetParticle;
    public GameObject TipsIcon;

    public UISprite Background;
    public UISprite ChestIcon;
    public UILabel NeedValueLbl;

    public void ShowPartile(bool show)
    {
        GetParticle.SetActive(show);
        TipsIcon.SetActive(show);
    }
    public void SetGray(bool disable)
    {
        Color color = disable ? Color.gray : Color.white;
        Background.color = color;
        ChestIcon.color = color;
    }

}
