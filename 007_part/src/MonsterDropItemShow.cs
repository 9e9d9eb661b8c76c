/*
 * Spawns a drop icon under this object from a prefab that is looked up by name, and turns this
 * object toward the main camera every frame while an icon exists.
 */
using UnityEngine;
using System.Collections.Generic;
public class MonsterDropItemShow : MonoBehaviour {
	public GameObject[] DropItemPrefabs;
	
	[HideInInspector]
	public Dictionary<string,GameObject> DropItemPrefabDict;

	public float Scale = 3f;

	private Vector3 angel = new Vector3(0,180,0);

	GameObject showItem;
	
	/// <summary>
	/// Prefab names become the dictionary keys, so two prefabs with the same name make
	/// Dictionary.Add throw.
	/// </summary>
	void Awake(){
		DropItemPrefabDict = new Dictionary<string, GameObject>();
		for (int i = 0; i < DropItemPrefabs.Length; i++) {
			DropItemPrefabDict.Add(DropItemPrefabs[i].name,DropItemPrefabs[i]);
		}
		//初始化状态
		showItem = null;
	}
	public void CreateShowItem(string name){
		// In Furnace mode, a name with yuan after a one- or two-character prefix switches to
		// zuanshi: 5yuan becomes 5zuanshi, and 10yuan becomes 10zuanshi.
		if (MonsterTypeManager.instance.GetMonsterModelType () == MonsterModelType.Furnace &&name.Substring(1) == "yuan") {
			name = name.Substring(0,1)+"zuanshi";
		}else if(MonsterTypeManager.instance.GetMonsterModelType () == MonsterModelType.Furnace && name.Substring(2) == "yuan"){
			name = name.Substring(0, 2) + "zuanshi";
		}
		// A name with no matching prefab throws KeyNotFoundException.
		showItem = Instantiate(DropItemPrefabDict [name])  as GameObject;
		showItem.transform.parent = transform;
		showItem.transform.localPosition = Vector3.zero;
		showItem.transform.localScale = new Vector3(Scale,Scale,Scale);
		showItem.transform.localEulerAngles = angel;
	}
	
	void Update(){
		if (showItem != null) {
			showItem.transform.parent.LookAt(Camera.main.transform);
		}
	}
	
}
