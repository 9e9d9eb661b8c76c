/*
 * Runs a boss skill that spawns magnets once and then drops random coin prefabs.
 */
using UnityEngine;

public class CoinWaterFall : MonoBehaviour {
	public GameObject[] coinPrefabs;
	public Transform createPos;
	
	private Transform followTr;
	public float lifeTime = 6;
	public float createSnapTime = 1;

	public float coinWidth = 1;
	public float fallSpeed = 1;
	public float targetY = 0;
	private float createTimer = 0;
	private float lastTime = 0;
	public Transform[] magnetPos;
	public GameObject magnetPrefab;
	public void Init(){
		createTimer = 0;
		lastTime = 0;
		// Instantiates the object SpawnManager returns for magnetPrefab at each magnetPos,
		// parented to the next ground.
		CreateManagent();
	}

	void OnEnable () {
	}
	
	// Update is called once per frame
	void Update () {
		if(createTimer == 0){
			lastTime = createTimer;
		}else if(createTimer >= lifeTime){
			// When lifeTime is reached, PetBossCtrl is told the skill is over and this object is
			// destroyed.
			if(PetBossCtrl.Instance!=null){
				PetBossCtrl.Instance.SkillAnimOver();
			}
			Destroy(this.gameObject);
		}
		// Spawns when the elapsed time passes the last spawn by createSnapTime. With
		// createSnapTime 1, the first coin comes once the timer exceeds 1 s.
		if(createTimer >lastTime + createSnapTime){
			lastTime = createTimer;
			CreateCoinPrefab();
		}
		createTimer +=Time.deltaTime;
	}

	private void CreateCoinPrefab(){
		GameObject coinItem = (GameObject)GameObject.Instantiate(coinPrefabs[Random.Range(0,coinPrefabs.Length)],createPos.position,createPos.rotation);
		// Coins are parented to the next ground segment, so they stay with the level and not with
		// this object.
		coinItem.transform.parent = GroundManager.Instance.curGround.nextGround.transform;
	}

	private void CreateManagent(){
		Debug.Log("CreateManagent");
		foreach(Transform tr in magnetPos){
			GameObject magnet = (GameObject)GameObject.Instantiate(SpawnManager.Instance.GetSpawnObjectByPrefab(magnetPrefab),tr.position,tr.rotation);
			magnet.transform.parent = GroundManager.Instance.curGround.nextGround.transform;
		}
	}
}
