/*
 * Confirming grants ten of item 1, shown as diamonds, then destroys the popup at once.
 */
using UnityEngine;

public class PushConfirmUI : MonoBehaviour
{
    public void OnClickOK()
    {
        UIManager.instance.showAlertTip("恭喜获得" + 10 + "钻石");
        ItemManager.instance.AddItem(1, 10);
        DestroyImmediate(gameObject);
    }
}
