/*
 * Cycles Target through SrcSpriteNames, one frame every ChangeTime seconds, wrapping to the first
 * name after the last.
 */
using UnityEngine;

public class BeastSpriteAni : MonoBehaviour
{
	public UISprite Target;
	public string[] SrcSpriteNames;
	public float ChangeTime = 0.2f;
	private int index = 0;
	private float tempTime;

	void Start()
	{
		index = 0;
		Target.spriteName = SrcSpriteNames [0];
		index++;
		// SrcSpriteNames needs at least one entry since element 0 is read; with a single name the
		// modulo returns index to 0 and the frame repeats.
		index %= SrcSpriteNames.Length;
		tempTime = ChangeTime;
	}

	void Update()
	{
		tempTime -= Time.deltaTime;
		if (tempTime <= 0) {
			Target.spriteName = SrcSpriteNames [index];
			index++;
			index %= SrcSpriteNames.Length;
			tempTime = ChangeTime;
		}
	}
}
