using UnityEngine;

public class ElectricCountItem : MonoBehaviour {

    public int itemId;
    public UILabel countLabel;
    public UISprite iconSprite;

    public Transform target;
    private GameObject aniPrefab;
    private CallBack_Void callBack;

    public void Init() {

        Item electric = ItemManager.instance.GetItem(itemId);
        if (electric.Count <= 0) {
            countLabel.text = "0";
            iconSprite.color = new Color(150 / 255f, 150 / 255f, 151 / 255f);
        } else {
            countLabel.text = electric.Count + "/1";
            iconSprite.color = new Color(1f, 1f, 1f);
        }
    }

    public void ShowCostAni(CallBack_Void _callBack = null) {
        callBack = _callBack;
        aniPrefab = NGUITools.AddChild(iconSprite.gameObject, iconSprite.gameObject);
        TweenPosition tp = aniPrefab.AddComponent<TweenPosition>();
        tp.SetOnFinished(OnAniFinish);
        tp.worldSpace = true;
        tp.from = tp.transform.position;
        tp.to = target.transform.position;
        tp.PlayForward();
    }

    private void OnAniFinish() {
        if (callBack != null) {
            callBack();
        }
        if (aniPrefab != null) {
            GameObject.Destroy(aniPrefab);
        }
    }

}
