using UnityEngine;

public class BeiliyaCgClass : MonoBehaviour {

    public void BeiliyaCG() {
        MusicManager.instance.PlayBeliyaCg();
    }
}
