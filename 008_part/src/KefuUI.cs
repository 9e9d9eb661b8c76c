/*
 * Opens and closes the KefuPanel through UIManager, placing it 400 above the current top panel's
 * Z, and sends the complaint button to an external web page.
 */
using UnityEngine;

public class KefuUI : MonoBehaviour
{
	private const string Name = "KefuPanel";
	public static void Show()
	{
		UIManager.instance.ShowPanel (Name, UIManager.instance.GetTopPanelZ () + 400);
	}

	public void OnClose()
	{
		UIManager.instance.HidePanel(Name);
	}

	public void OnComplain()
	{
		Application.OpenURL("http://support.example:8100/bear/index.php?m=Top&a=kefu");
	}
}
