/*
 * Holds the widgets of one store entry and forwards its buy click to StoreUI with this entry's
 * m_Index.
 */
using UnityEngine;

public class StoreUIItem : MonoBehaviour
{
    public int m_Index;
    public UISprite SpIcon;
    public UILabel LabDescribe;
    public UILabel LabPrice;
    public UILabel LabSmallIconName;
    public UILabel labNumLab;
    public UISprite SpButtonIcon;
    public UILabel LabButtonLabel;

    public void OnClickBuyGood()
    {
        StoreUI.instance.BuyGood(m_Index);
    }
}
