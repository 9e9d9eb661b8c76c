/*
 * Runs a boss attack in which items orbit a center that tracks followTr and then drop, one at a
 * time, onto the next ground segment. Init must run first to reset the timer. Update advances only
 * while the game is Running, and PetBossCtrl is told when lifeTime is reached.
 */
using UnityEngine;

public class BossCircleSkill : MonoBehaviour {
	private float Timer = 0;
	private bool isOut = false;
	public Transform followTr;
	public float offset = 1;
	public float shakeInten = 0.3f;
	public float shakeLength = 0.8f;
	public GameObject pars;
	public CircleSkillItem[] cirItems=null;
	public float lifeTime;
	public void Init(Transform _followTr){
		Timer = 0;
		followTr = _followTr;
		isOut = false;
	}
	void Update () {
		if(Master.GameState != GameState.Running){
			return;
		}
		Timer += Time.deltaTime;
		// The isOut flag makes this run on one frame only. Every later frame fails the test and
		// takes the else branch again.
		if(Timer >= lifeTime && !isOut){
			isOut = true;
			transform.parent = GroundManager.Instance.curGround.nextGround.transform;
			if(PetBossCtrl.Instance!=null){
				PetBossCtrl.Instance.SkillAnimOver();
			}
		}else{
			if(followTr!=null){
				transform.position = followTr.position + followTr.right * 0;
			}
			foreach(CircleSkillItem item in cirItems){
				if(Timer >= item.fallTime){
					// Runs once per item: the item moves onto the next ground, is placed targetX
					// to the right of the center, and starts its fall.
					if(!item.isOut){
						item.cirTr.parent = GroundManager.Instance.curGround.nextGround.transform;
						item.cirTr.position = transform.position + Vector3.right * item.targetX;
						item.cirTr.localRotation = Quaternion.identity;
						item.fallAnimator.enabled = true;
						item.fallAnimator.SetTrigger("FallAnimTrigger");
						item.pars.SetActive(true);
						item.par2.SetActive(true);
						item.isOut = true;
					}else{
						if(Timer >= item.fallTime + item.warnShowTime){
							// The activeSelf check ensures the shake and stone sound fire once per
							// item.
							if(item.warnPar != null && item.warnPar.activeSelf){
								item.warnPar.SetActive(false);
								CameraFollow.Instance.ShakeCamera(shakeInten,shakeLength);
								if(MusicManager.instance!=null)
								{
									MusicManager.instance.PlayStoneDrop();
								}
							}
						}
					}
				}else{
					// Before it falls, an item orbits the center at ciecleSpeed degrees per
					// second. For example, 120 × 0.5 s gives 60°. Its rotation is reset so that
					// only its position turns.
					item.fallAnimator.transform.localPosition = new Vector3(0,item.fallAnimator.transform.localPosition.y,0);
					item.cirTr.RotateAround(transform.position,Vector3.up,item.ciecleSpeed * Time.deltaTime);
					item.cirTr.localRotation = Quaternion.identity;
				}
			}
		}
	}

	public void OnCleanObstacle(){
		foreach(CircleSkillItem item in cirItems){
			item.cirTr.gameObject.SetActive(false);
		}
	}
	
}

[System.Serializable]
public class CircleSkillItem{
	public Animator fallAnimator;
	public GameObject pars;
	public GameObject par2;
	public Transform cirTr;
	public float ciecleSpeed = 120;
	public float verticleRnage = 3;
	public float verticleSpeed = 3;
	public bool hasPlayAnim = false;
	public float fallSpeed =10;
	public float fallTime = 2;
	public float targetX = 0;
	public bool isOut = false;
	public float warnShowTime = 0;
	public GameObject warnPar;
}
