/*
 * Destroys its own game object the second time it is enabled, so it appears only once.
 */
using UnityEngine;

public class ParticleToBone : MonoBehaviour {

    private int showCount = 0;
    public string BoneName = "";


    void OnEnable(){
        showCount++;
        if (showCount >= 2)
        {
            this.gameObject.SetActive(false);
            Object.Destroy(this.gameObject);
        }
        
    }
}
