/*
 * Fills a progress sprite from the WWW download in PetModelManager every frame, and closing it
 * opens the cancel-load warning panel.
 */
using UnityEngine;

namespace MuGame
{
    public class LoadingPetAssetUI : MonoBehaviour
    {
        public static string Name = "LoadingPetAssetPanel";

        public UISprite loadingProgress;

        void Update()
        {
            WWW www = PetModelManager.SharedPetModelManager().m_PetAssetFromWWW;
            // The sprite stays unchanged while no download object exists.
            if (www != null)
                loadingProgress.fillAmount = www.progress;
        }

        public void OnClose()
        {
            UIManager.instance.ShowPanel(CancelLoadPetWarningUI.Name, 1000);
        }
    }
}
