/*
 * Asks GroundManager to switch to the configured scene and map the first time a collider enters
 * this trigger after each enable.
 */
using UnityEngine;

/// <summary>
/// 地图、场景切换器
/// </summary>
public class ChangeSceneAndMap : MonoBehaviour {
	//地图所属的场景id
	public int sceneId;
	//地图id
	public int mapId;
	//是否能立即改变当前地图
	public bool changeCurGround = true;
	//是否触发过事件
	private bool isTriggered;
	void OnEnable()
	{
		isTriggered = false;
	}
	void OnTriggerEnter (Collider col)	
	{
		if(isTriggered) return;
		isTriggered = true;
		GroundManager.Instance.ChangeCurGroundByConfig(sceneId,mapId,changeCurGround);
	}
}
