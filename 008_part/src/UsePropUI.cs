/*
 * Hides the UseGamePropsPanel from Update on every frame where the stored distance value exceeds
 * 80.
 */
using UnityEngine;

public class UsePropUI : MonoBehaviour {

    public GameObject rightPanel;
    void OnEnable()
    {

    }

	void Update () {
		if(GameDataManager.getValf(G_DataType.distance,false) > 80){
            UIManager.instance.HidePanel("UseGamePropsPanel",false);
        }
	}

    public void OnBuyDoubleCoin()
    { 
    
    }
}
