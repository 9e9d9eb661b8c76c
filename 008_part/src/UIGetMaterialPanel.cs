/*
 * Popup showing one item's sprite and its "name ×count"; it only displays and adds nothing to the
 * inventory. Show's depth defaults to 0, which places it below any shown panel with a higher
 * depth.
 */
using UnityEngine;

/// <summary>
/// 获得重建材料: 显示刚买到的材料 (UILackOfMaterialPanel)；购买时已经加上了
/// </summary>
public class UIGetMaterialPanel : MonoBehaviour
{
    private const string Name = "UIGetMaterialPanel";
    private static UIGetMaterialPanel instance = null;

    public UISprite Icon;
    public UILabel Count;

    private void Awake()
    {
        instance = this;
    }

    public static void Show(Item item, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.Icon.spriteName = item.spriteName;
        instance.Icon.SetMaxScale(90);
        instance.Count.text = item.name + " ×" + item.Count;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
    }
}
