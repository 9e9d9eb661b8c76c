/*
 * Keeps this object active only if its flag for the current quality level is true.
 */
using UnityEngine;

public class EnableByQualityLevel : MonoBehaviour
{
	public bool[] enableLevels;

	public void OnEnable()
	{
		gameObject.SetActive(enableLevels[QualitySettings.GetQualityLevel()]);
	}
}
