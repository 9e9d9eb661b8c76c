/*
 * Grows every particle system under parTrans from startSize to endSize times its recorded size
 * over duration, shrinks it back over a second duration, then deactivates.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleScaleAni : MonoBehaviour {
	public Transform parTrans;
	public float startSize = 1;
	public float endSize = 1;
	private Dictionary<ParticleSystem,float> parOrigin = new Dictionary<ParticleSystem, float>();


	public float duration;

	private float timer = 0;
	private float percent = 0;
	void OnEnable(){
		timer = 0;
		gameObject.SetActive(true);
		GetOriginPar(parTrans);
	}

	private void GetOriginPar(Transform tran){
		ParticleSystem par = tran.GetComponent<ParticleSystem>();
		// Each system's size is recorded only the first time it is seen, so enabling again never
		// records an already scaled size.
		if(par!=null && !parOrigin.ContainsKey(par)){
			parOrigin.Add(par,par.startSize);
		}

		if(tran.childCount!=0){
			for(int i=0;i<tran.childCount;i++){
				GetOriginPar(tran.GetChild(i));
			}
		}
	}
	// Update is called once per frame
	void Update () {
		timer +=Time.deltaTime;
		if(timer <= duration){
			percent = timer / duration;
			foreach(KeyValuePair<ParticleSystem,float> item in parOrigin){
				 // With startSize 1, endSize 2 and a halfway point, the factor is 1.5.
				 item.Key.startSize = item.Value * ((1-percent)*startSize + percent * endSize);
			}
		}else if(timer <2*duration){
			percent = (timer - duration) / duration;
			foreach(KeyValuePair<ParticleSystem,float> item in parOrigin){
				item.Key.startSize = item.Value * (endSize - (endSize - startSize) *percent);
			}
		}else{
			// With duration 0, this runs on the first Update.
			gameObject.SetActive(false);
		}

	}
}
