/*
 * A confirmation panel that shows the second label and the confirm button whenever it is enabled,
 * and hides itself through the UI manager when confirmed.
 */
using UnityEngine;
using System.Collections;

public class CUUserPanel : MonoBehaviour
{
    public const string Name = "CUUserPanel";

    public static void Show()
    {
       // Adds 500 to the current top panel depth so this panel draws above whatever is open.
       UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
    }

    public GameObject objShowLabel1;
    public GameObject objShowLabel2;
    public GameObject objComfirmBtn;
    public float m_ChangeTime = 3.0f;

    void OnEnable()
    {
        objShowLabel1.SetActive(false);
        objShowLabel2.SetActive(true);
        objComfirmBtn.SetActive(true);
    }

    IEnumerator ShowChange()
    {
        objShowLabel1.SetActive(true);
        yield return new WaitForSeconds(m_ChangeTime);
        objShowLabel1.SetActive(false);
        objShowLabel2.SetActive(true);
        objComfirmBtn.SetActive(true);
    }

   public void  OnHide()
    {
        UIManager.instance.HidePanel(Name, true);
     }

    public void OnClickConfirm()
    {
        OnHide();
    }
}
