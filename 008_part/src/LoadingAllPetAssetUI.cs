/*
 * Fill bar for loading the pet models needed before a pet purchase. OnEnable records how many
 * models are missing, and each frame the fill is (finished index + current download progress) /
 * count: with index 1, progress 0.5 and count 3 it is 0.5. OnClose opens the cancel warning panel
 * instead of hiding this one.
 */
using UnityEngine;

/// <summary>
/// 购买宠物前加载宠物模型还有小动物模型
/// </summary>
public class LoadingAllPetAssetUI : MonoBehaviour {

	public static string Name = "LoadingPetAssetPanel";
	public UISprite loadingProgress;
    private int loadingIndex;
    private int loadingCount;
	public bool isBigger;
	public bool isSmaller;
    private PetModelManager pmr;
	
    void OnEnable()
    {
		pmr = PetModelManager.SharedPetModelManager();
        loadingCount = pmr.GetNullModelCount();
        loadingIndex = 0;
        loadingProgress.fillAmount = 0.0f;
    }

    void Update()
    {
        loadingIndex = pmr.GetLoadIndex();
        loadingProgress.fillAmount = (loadingIndex + (PetModelManager.SharedPetModelManager().m_PetAssetFromWWW.progress)) / loadingCount;
    }
	
	public void OnClose()
	{
		UIManager.instance.ShowPanel(CancelLoadPetWarningUI.Name,1000);
	}
}
