/*
 * Opens the activity list with this button's source and role, and on a true result hides the panel
 * holding this button, found by climbing the transforms up to the UI root.
 */
using UnityEngine;

public class UIActivityEnter : MonoBehaviour {
    public EnterActivityFrom mFrom;
    public int roleId;
    public void OnActivity() {
        UIActivityListPanel.Show(mFrom, roleId, (result) => {
            if (result) {
                UIManager.instance.HidePanel(this.FindContainerPanel(),true);
            }
        });
    }

    private string FindContainerPanel() {
        var p = this.transform;
        while (p.parent != UIManager.instance.UIRoot) {
            p = p.parent;
        }

        var name = p.name;
        // Cuts the name at the first "(", so "ActivityPanel(Clone)" gives "ActivityPanel"; a name
        // without "(" makes Substring throw.
        return name.Substring(0, name.IndexOf("("));
    }
}
