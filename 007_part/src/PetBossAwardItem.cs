/*
 * Animates reward items that burst outward and then fly to a target. When lifeTime ends, coinCount
 * is added to the game data and the object is destroyed.
 */
using UnityEngine;

public class PetBossAwardItem : MonoBehaviour {
	public Transform[] rewardItems;

	private Transform target;
	public float lifeTime = 2;
	public float growTime = 0.8f;
	public float growSpeed = 1;
	public float accSpeed = -1;
	public float followSpeed = 1;
	public float followAccSpeed = 0.1f;
	public int coinCount = 1;
	public float downOffset = 3;
	private float Timer;
	public float soundBeforeLife = 0.5f;
	private bool isPlaySound = false;
	/// <summary>
	/// Init must set target before growTime passes, because the follow phase reads it.
	/// </summary>
	public void Init(Transform _target){
		target = _target;
		Timer =0;
		isPlaySound = false;
	}
	void Update () {
		Timer += Time.deltaTime;
		if(Timer > lifeTime){
			GameDataManager.addVal(G_DataType.C_SAMPLE,coinCount);
			GameObject.Destroy(this.gameObject);
		}else{
			// The gather sound plays once, soundBeforeLife seconds before the end.
			if(Timer > (lifeTime - soundBeforeLife) && !isPlaySound){
				isPlaySound = true;
				if(MusicManager.instance != null){
					MusicManager.instance.PlayGatherCoin();
				}
			}
			for(int i=0;i<rewardItems.Length ;i++){
				Vector3 curPos = rewardItems[i].localPosition;
				Vector2 dir = new Vector2(curPos.x,curPos.y);
				if(Timer < growTime){
					// Each item moves along its own local xy offset, so an item at the origin
					// stays still. At (1,0), with speed 1 and 0.1 s, it moves 0.1.
					curPos += (Vector3)(Time.deltaTime * dir * growSpeed);
					rewardItems[i].localPosition = curPos;
					// The speed changes inside the item loop, so it changes once per item each
					// frame.
					growSpeed += accSpeed * Time.deltaTime;
				}else{
					// The item eases toward a point downOffset above the target. followSpeed rises
					// so it closes in faster.
					rewardItems[i].position = Vector3.Lerp(rewardItems[i].position,target.position + Vector3.up * downOffset,Time.deltaTime * followSpeed);
					followSpeed += followAccSpeed * Time.deltaTime;
				}
			}
		}
	}
}
