/*
 * Keeps the skybox centred on the player each LateUpdate, shrinks it on low quality, and tints its
 * material by colour index.
 */
using UnityEngine;

public class SkyboxCtrl : MonoBehaviour {

    public static SkyboxCtrl Instance;

    private Transform tr;
    public Material mat;

    public Color32[] matColors;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        tr = transform;
        if (QualityManager.isLow) tr.localScale = new Vector3(0.3f,0.3f,0.3f);
    }

    void LateUpdate()
    {
        tr.position = PlayerControl.Instance.trans.position;
    }

    public void SetSkyBoxMaterial(int matID){
        // matID is 1-based: 1 uses matColors[0], and 0 or anything above the array length is
        // ignored.
        if(matColors!=null && matID > 0 && !(matID > matColors.Length)){
            mat.SetColor("_TintColor",matColors[matID-1]);
        }

    }
}
