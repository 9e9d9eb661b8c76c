using UnityEngine;
using Spine.Unity;
using LitJson;


public class UI_CGStart : MonoBehaviour {

    void Update() {
        if (Input.GetKeyDown(KeyCode.O)) {
            CGEnd();
        }
    }

    void Awake() {
        Debug.LogError("后面必须修改为退出CG动画到主界面");
    }

    public void CGEnd() {
        Destroy(transform.parent.gameObject);
        RolesUI.Show(-1, 0);
        LTUIInterface.instance.IsCgStartPlay = true;
        MusicManager.instance.TurnVolumeDown();
        UIManager.instance.HidePanel("SkipCGPanel", false);
    }




    void ShowSevenDay()
    {
    }
}
