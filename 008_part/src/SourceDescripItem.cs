/*
 * Fills one row from an ActiveValueSrcConfig: id and description joined as id.description, the
 * value as +value, and a completion marker shown only when todayComplete is true.
 */
using UnityEngine;

public class SourceDescripItem : MonoBehaviour
{
	public UILabel DescpLabel;
	public UILabel ValueLabel;
	public GameObject CompleteTips;

	public void Show(ActiveValueSrcConfig srcCfg,bool todayComplete)
	{
		DescpLabel.text = string.Format("{0}.{1}",srcCfg.SourceID,srcCfg.SourceDescription);

		ValueLabel.text = "+" + srcCfg.SourceValue;

		CompleteTips.SetActive (todayComplete);
	}

}
