/*
 * Describes a line of pickups by their local positions. At runtime ShowPickup takes a pooled
 * object for each position and HidePickup returns one by index. In the editor Serialize and
 * Deserialize convert between child pickups and the position list, and GetInfo copies the layout
 * into a PickupSpawnGroupInfo.
 */
using UnityEngine;

/// <summary>
/// 一组收集物（金币线）：玩家接近时从对象池取出摆在各个位置，赛道回收时放回
/// </summary>
public class PickupSpawnGroup : MonoBehaviour
{
    public int spawnID = 1;
    public SpawnGroupType spawnGroupType = SpawnGroupType.曲线;
    public Vector3[] position = new Vector3[0];     //收集物的本地位置
    [HideInInspector]
    public bool isSpawned;
    [HideInInspector]
    public GameObject[] pickupArr = new GameObject[0];

    public Vector3 FirstPickupPosition()
    {
        // With no positions this falls back to the group's own origin.
        return transform.TransformPoint(position.Length > 0 ? position[0] : Vector3.zero);
    }

    public void ShowPickup()
    {
        // A slot stays null when the pool returns nothing, so slot i always matches position i.
        pickupArr = new GameObject[position.Length];
        for (int i = 0; i < position.Length; i++)
        {
            GameObject pickupObj = SpawnManager.Instance.GetSpawnObject(SpawnType.收集物, spawnID);
            if (pickupObj == null)
                continue;
            pickupObj.transform.parent = transform;
            pickupObj.transform.localPosition = position[i];
            pickupObj.SetActive(true);
            PickupSpawn pickup = pickupObj.GetComponent<PickupSpawn>();
            if (pickup != null)
                pickup.Init();
            pickupArr[i] = pickupObj;
        }
    }

    /// <summary>
    /// 放回对象池（已被收集、已给别的组用的不管）
    /// </summary>
    public void HidePickup(int index)
    {
        // The index has to be within the array from the last ShowPickup; the slot is cleared even
        // when nothing is returned.
        GameObject pickupObj = pickupArr[index];
        if (pickupObj != null && pickupObj.activeSelf && pickupObj.transform.parent == transform)
            SpawnManager.Instance.AddObjectToPool(pickupObj);
        pickupArr[index] = null;
    }

    /// <summary>
    /// 编辑时：子物体上的收集物记为位置
    /// </summary>
    public void Serialize()
    {
        // Inactive children are included; with none, positions become empty and spawnID stays
        // unchanged.
        PickupSpawn[] pickups = GetComponentsInChildren<PickupSpawn>(true);
        position = new Vector3[pickups.Length];
        for (int i = 0; i < pickups.Length; i++)
            position[i] = pickups[i].transform.localPosition;
        // Every position shares the first pickup's spawnID.
        if (pickups.Length > 0)
            spawnID = pickups[0].spawnID;
    }

    /// <summary>
    /// 编辑时：按位置摆出收集物
    /// </summary>
    public void Deserialize()
    {
        // Editor objects are not stored in pickupArr, so HidePickup never touches them.
        for (int i = 0; i < position.Length; i++)
        {
            GameObject pickupObj = SpawnManager.Instance.GetSpawnObjectInEdit(SpawnType.收集物, spawnID);
            if (pickupObj == null)
                continue;
            pickupObj.transform.parent = transform;
            pickupObj.transform.localPosition = position[i];
        }
    }

    public PickupSpawnGroupInfo GetInfo()
    {
        PickupSpawnGroupInfo info = new PickupSpawnGroupInfo();
        info.groupName = name;
        info.pickupID = spawnID;
        info.position = transform.localPosition;
        info.rotation = transform.localRotation;
        info.groupType = spawnGroupType;
        // The arrays are cloned so the info does not share them with this component.
        info.pickUpsPos = (Vector3[])position.Clone();
        SpawnCreater creater = GetComponent<SpawnCreater>();
        info.splinePointsPos = creater != null && creater.splinePointsPos != null ? (Vector3[])creater.splinePointsPos.Clone() : new Vector3[0];
        // The count comes from SpawnCreater.goldNum when present, otherwise from the number of
        // positions.
        info.pickupNum = creater != null ? creater.goldNum : position.Length;
        return info;
    }
}
