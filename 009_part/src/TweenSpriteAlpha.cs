/*
 * Fades this object's SpriteRenderer by setting its alpha to the curve evaluated at the seconds
 * since enable, then disables itself after lifeTime. The curve's time axis is in seconds, and
 * re-enabling restarts the fade.
 */
using UnityEngine;
/// <summary>
/// 改变Sprite渲染控件的Alpha值
/// </summary>
public class TweenSpriteAlpha : MonoBehaviour
{
	public AnimationCurve curve;
	float currentLife;

	public float lifeTime;
	public float from;
	public float to;


	SpriteRenderer sprite;

	void Update ()
	{
		currentLife += Time.deltaTime;
		if (currentLife <= lifeTime) {
			Color c = sprite.color;
			sprite.color = new Color (c.r, c.g, c.b, 
				curve.Evaluate (currentLife));
		}else{
			this.enabled = false;
		}

	}

	void OnEnable ()
	{
		currentLife = 0;
		sprite = gameObject.GetComponent <SpriteRenderer> ();
	}
}
