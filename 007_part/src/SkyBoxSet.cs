/*
 * Picks the sky texture for the current scene by its ID on every GUI pass.
 */
using UnityEngine;

public class SkyBoxSet : MonoBehaviour
{
	public Material mat;
	public Texture2D[] skyBoxs = new Texture2D[4];
	public GroundManager groundsManager;

	private void OnGUI()
	{
		// SceneID is treated as 1-based, so scene 1 uses skyBoxs[0]. Any ID below 1 or above the
		// array length throws.
		mat.mainTexture = skyBoxs[groundsManager.SceneID - 1];
	}
}
