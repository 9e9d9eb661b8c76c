/*
 * Places a ground piece's obstacles, props, pickup groups and monsters from serialized info
 * arrays, and streams them in and out around the player. ShowObstacles sorts the obstacle entries
 * by distance from the parent Ground's start point, allocates the per-entry object arrays and
 * raises startShow. After that, while the game runs, Update advances one show cursor and one hide
 * cursor through the sorted obstacles and scans pickups and monsters by distance. PutbackObstacles
 * stops the checks, clears spawn flags and returns everything over several frames before notifying
 * the parent. In the editor, SerializeObstacles turns child objects into the info arrays and
 * DeserializeObstacles rebuilds them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstacleGroup : MonoBehaviour
{
    /// <summary>
    /// The runtime arrays obstacleObjs and obstacleComps run parallel to this one, so its sorted
    /// order fixes both the cursor order and the array indices.
    /// </summary>
    public ObstacleComponentFieldInfo[] obstacleInfoList;
    private GameObject[] obstacleObjs;
    private ObstacleComponent[] obstacleComps;

    public PropSpawnInfo[] propSpawnInfos;
    private GameObject[] props;

    public PickupSpawnGroupInfo[] pickupSpawnGroupInfos;
    private PickupSpawnGroup[] pickupGroups;

    public MonsterFieldInfo[] monsterInfoList;
    private GameObject[] monsterObjs;
    private MonsterControl[] monsterCtrls;

    /// <summary>
    /// Static, so every group shares them, and they are compared as squares: 120 becomes 14400
    /// against SqrMagnitude. In normal play an obstacle appears within 120 units and is hidden once
    /// it is behind the player and more than 50 away.
    /// </summary>
    public static float ShowDistance = 120;
    public static float HideDistance = 50;

    /// <summary>
    /// Reverse mode uses the opposite tests: show once the entry is ahead and more than 20 units
    /// away, hide once it is ahead and more than 120 away.
    /// </summary>
    public static float ReverseShowDistance = 20;
    public static float ReverseHideDistance = 120;

    [HideInInspector]
    public Transform playerTrans;
    [HideInInspector]
    public Transform Self;

    /// <summary>
    /// Gates all per-frame checks; ShowObstacles and CreatePickups set it, StopCheckShow and
    /// PutbackObstacles clear it.
    /// </summary>
    private bool startShow = false;

    private Ground parentGround;

    /// <summary>
    /// Cursors into the sorted obstacleInfoList; each advances by at most one entry per frame.
    /// </summary>
    private int curObsShowID = 0;
    private int curObsHideID = 0;

    public void Awake()
    {
        Self = transform;
    }

    public void OnEnable()
    {
        // Refreshed on each enable, so the group follows the current player transform.
        playerTrans = PlayerControl.Instance.trans;
    }

    public void Update()
    {
        if (Master.IsGameRun)
        {
            if (startShow)
            {
                UpdateShowObstacles();
                UpdateHideObstacles();

                UpdateShowPickups();

                UpdateShowMonsters();
            }
        }
    }

    private void UpdateShowObstacles()
    {
        // Only the entry at the cursor is tested, which relies on SortGroupObjects having put the
        // next entry to show at the cursor.
        if (curObsShowID < obstacleInfoList.Length)
        {
            // Uses the stored local position, since no object exists for the entry yet.
            Vector3 obsPos = Self.TransformPoint(obstacleInfoList[curObsShowID].localPosition);
            if (GroundManager.Instance.isReverse)
            {
                // A dot product above 0 means the point lies in front of the player.
                if (Vector3.Dot(obsPos - playerTrans.position, playerTrans.forward) > 0 && Vector3.SqrMagnitude(obsPos - playerTrans.position) > ReverseShowDistance * ReverseShowDistance)
                {
                    ShowObstacleByInfo(curObsShowID);
                    curObsShowID++;
                }
            }
            else
            {
                if (Vector3.SqrMagnitude(obsPos - playerTrans.position) < ShowDistance * ShowDistance)
                {
                    ShowObstacleByInfo(curObsShowID);
                    curObsShowID++;
                }
            }
        }
    }

    private void UpdateHideObstacles()
    {
        if (curObsHideID < obstacleInfoList.Length)
        {
            // Entries that are spawned and either flagged hidden or left without a component are
            // skipped. An unspawned entry has a null component, so neither branch acts and the
            // hide cursor waits there until the show cursor has passed it.
            if (obstacleInfoList[curObsHideID].isSpawned && (obstacleInfoList[curObsHideID].isHide || obstacleComps[curObsHideID] == null))
            {
                curObsHideID++;
            }
            else if (!obstacleInfoList[curObsHideID].isHide)
            {
                if (obstacleComps[curObsHideID] != null)
                {
                    // Uses the live object position, so an obstacle is judged where it is now.
                    Vector3 obsPos = obstacleComps[curObsHideID].ObstacleTrans.position;
                    // Normal mode hides only once the obstacle is behind the player (dot < 0) and
                    // more than 50 units away.
                    if (!GroundManager.Instance.isReverse && Vector3.Dot(obsPos - playerTrans.position, playerTrans.forward) < 0)
                    {
                        if (Vector3.SqrMagnitude(obsPos - playerTrans.position) > HideDistance * HideDistance)
                        {
                            HideObstacleByInfo(curObsHideID);
                            curObsHideID++;
                        }
                    }
                    else if (GroundManager.Instance.isReverse && Vector3.Dot(obsPos - playerTrans.position, playerTrans.forward) > 0)
                    {
                        if (Vector3.SqrMagnitude(obsPos - playerTrans.position) > ReverseHideDistance * ReverseHideDistance)
                        {
                            HideObstacleByInfo(curObsHideID);
                            curObsHideID++;
                        }
                    }
                }
            }
        }
    }

    private void UpdateShowPickups()
    {
        // pickupGroups stays null until CreatePickups builds it, and also when there are no pickup
        // infos.
        if (pickupGroups != null)
        {
            // Every group is checked each frame instead of by cursor, so order does not matter;
            // there is no hide pass, and pickups stay until putback.
            for (int i = 0; i < pickupGroups.Length; i++)
            {
                if (!pickupGroups[i].isSpawned)
                {
                    // Distance is measured to the group's first pickup only, with no reverse-mode
                    // rule.
                    Vector3 pickPos = pickupGroups[i].FirstPickupPosition();
                    Vector3 playerPos = playerTrans.position;
                    if (Vector3.SqrMagnitude(pickPos - playerPos) < ShowDistance * ShowDistance)
                    {
                        pickupGroups[i].ShowPickup();
                        // Makes ShowPickup run once per group per show cycle;
                        // PutbackObstaclesCoroutine clears the flag.
                        pickupGroups[i].isSpawned = true;
                    }
                }
            }
        }
    }

    private void UpdateShowMonsters()
    {
        if (monsterInfoList != null)
        {
            // Scans all monsters each frame with the same distance rules as obstacles; a shown
            // monster is never hidden here.
            for (int i = 0; i < monsterInfoList.Length; i++)
            {
                if (!monsterInfoList[i].isSpawned)
                {
                    Vector3 monsPos = Self.TransformPoint(monsterInfoList[i].localPosition);
                    if (GroundManager.Instance.isReverse)
                    {
                        if (Vector3.Dot(monsPos - playerTrans.position, playerTrans.forward) > 0 && Vector3.SqrMagnitude(monsPos - playerTrans.position) > ReverseShowDistance * ReverseShowDistance)
                        {
                            ShowMonsterByInfo(i);
                        }
                    }
                    else
                    {
                        if (Vector3.SqrMagnitude(monsPos - playerTrans.position) < ShowDistance * ShowDistance)
                        {
                            ShowMonsterByInfo(i);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Takes a pooled object for the entry, parents it to this group and configures it from the
    /// info.
    /// </summary>
    private void ShowObstacleByInfo(int index)
    {
        ObstacleComponentFieldInfo info = obstacleInfoList[index];
        info.isSpawned = true;
        info.isHide = false;

        // The roll of 0..100 becomes 0.00..1.00, and the obstacle is skipped when the roll exceeds
        // showRate. With showRate 0.7, rolls 71..100 skip it, so 71 of 101 rolls show it; with
        // showRate 1 it always shows.
        if (UnityEngine.Random.Range(0, 101) / 100f > info.showRate)
        {
            info.isHide = true;
            return;
        }

        GameObject obstacleObj = SpawnManager.Instance.GetObjectFromPool(info.obstacleID);
        if (obstacleObj != null)
        {
            try
            {
                obstacleObj.transform.parent = transform;
                ObstacleComponent comp = obstacleObj.GetComponent<ObstacleComponent>();
                obstacleComps[index] = comp;
                // Deserialize runs before SetActive and Init after it, so the component is
                // configured before activation.
                comp.Deserialize(info);
                obstacleObj.SetActive(true);
                comp.Init();

                obstacleObjs[index] = obstacleObj;
            }
            catch (Exception ex)
            {
                // On an exception only the stack trace is logged, and obstacleObjs[index] stays
                // unfilled because it is assigned last.
                Debug.LogError(ex.StackTrace);
            }
        }
    }

    /// <summary>
    /// Flags the entry hidden, returns its object to the pool and clears the slot, so putback does
    /// not pool it again.
    /// </summary>
    private void HideObstacleByInfo(int index)
    {
        obstacleInfoList[curObsHideID].isHide = true;
        SpawnManager.Instance.AddObjectToPool(obstacleObjs[curObsHideID]);
        obstacleObjs[curObsHideID] = null;
    }

    private void ShowMonsterByInfo(int index)
    {
        // Set before the fetch, so a monster whose spawn returns null is not retried every frame.
        monsterInfoList[index].isSpawned = true;
        GameObject monsterObj = SpawnManager.Instance.GetSpawnObject(SpawnType.怪物, monsterInfoList[index].monsterID);
        if (monsterObj != null)
        {
            monsterObj.transform.parent = transform;
            MonsterControl monsCtrl = monsterObj.GetComponent<MonsterControl>();
            monsterObj.SetActive(true);
            monsterInfoList[index].SetMonsterFileInfo(monsCtrl);
            monsterObjs[index] = monsterObj;
            monsCtrl.Init(null, null, 0);

            // Registered with MonsterManager, and putback later removes it with
            // RemoveMonsterOutGround.
            MonsterManager.Instance.AddMonsterInGround(monsterObj.transform);
        }
    }



    /// <summary>
    /// Record whether obstacleInfoList is sorted and in which direction (true means reverse), so a
    /// resort happens only when the direction changes.
    /// </summary>
    bool isSorted = false;
    bool sortOrder = false;

    /// <summary>
    /// Starts a show cycle. It must run before Update places anything, and it resets both cursors
    /// so the group can be shown again after putback.
    /// </summary>
    public void ShowObstacles()
    {
        // Sorting comes first because the cursors and the arrays allocated next both index the
        // sorted order.
        SortGroupObjects(GroundManager.Instance.isReverse);

        if (obstacleInfoList != null && obstacleInfoList.Length != 0)
        {
            obstacleObjs    = new GameObject[obstacleInfoList.Length];
            obstacleComps   = new ObstacleComponent[obstacleInfoList.Length];
            
            startShow       = true;
            curObsShowID    = 0;
            curObsHideID    = 0;
        }

        if (propSpawnInfos != null && propSpawnInfos.Length != 0)
        {
            startShow   = true;
            props       = new GameObject[propSpawnInfos.Length];

            // Props are placed at once, not by distance. A roll passes when it is below showRate:
            // showRate 0.7 keeps rolls 0..69, which is 70 of 101. Slots of skipped props stay
            // null.
            for (int j = 0; j < propSpawnInfos.Length; j++)
            {
                if(UnityEngine.Random.Range(0, 101) / 100f < propSpawnInfos[j].showRate)
                {
                    if(propSpawnInfos[j].spawnID == 2)
                    {
                        continue;
                    }
                    GameObject propObj = SpawnManager.Instance.GetSpawnObject(SpawnType.道具, propSpawnInfos[j].spawnID);
                    if (propObj != null)
                    {
                        propObj.transform.parent = transform;
                        PropSpawn prop = propObj.GetComponent<PropSpawn>();
                        prop.DeSerialize(propSpawnInfos[j]);
                        propObj.SetActive(true);
                        props[j] = propObj;
                    }
                    
                }
            }
        }

        // The runtime call builds group objects without SpawnCreater or Deserialize;
        // UpdateShowPickups shows them later.
        CreatePickups(false);

        if (monsterInfoList != null && monsterInfoList.Length != 0)
        {
            startShow       = true;
            // Monster slots are only allocated here; the monsters appear through
            // UpdateShowMonsters.
            monsterObjs     = new GameObject[monsterInfoList.Length];
            monsterCtrls    = new MonsterControl[monsterInfoList.Length];
        }
    }

    /// <summary>
    /// Orders entries by squared distance from the parent Ground's StartPoint, nearest first, or
    /// farthest first in reverse. Entries at 10, 40 and 25 units sort to 10, 25, 40, or to 40, 25,
    /// 10 in reverse.
    /// </summary>
    void SortGroupObjects(bool isReverse = false)
    {
        if (obstacleInfoList != null && obstacleInfoList.Length != 0)
        {
            // Looked up once and cached; without a Ground parent the list is left unsorted.
            if(null == parentGround) parentGround = transform.parent.GetComponent<Ground>();
            if(null == parentGround) return;
            if (!isSorted || (isReverse != sortOrder))
            {
                Vector3 startPos = parentGround.StartPoint.position;
                if (isReverse)
                    Array.Sort(obstacleInfoList, (p1, p2) => Vector3.SqrMagnitude(Self.TransformPoint(p2.localPosition) - startPos).CompareTo(Vector3.SqrMagnitude(Self.TransformPoint(p1.localPosition) - startPos)));
                else
                    Array.Sort(obstacleInfoList, (p1, p2) => Vector3.SqrMagnitude(Self.TransformPoint(p1.localPosition) - startPos).CompareTo(Vector3.SqrMagnitude(Self.TransformPoint(p2.localPosition) - startPos)));
                isSorted = true;
                sortOrder = isReverse;
            }
        }
    }

    /// <summary>
    /// Stops the show and hide checks without returning any objects.
    /// </summary>
    public void StopCheckShow()
    {
        startShow = false;
    }

    /// <summary>
    /// Ends a show cycle: it clears the spawn flags so the next ShowObstacles spawns everything
    /// again, then returns objects through the coroutine.
    /// </summary>
    public void PutbackObstacles()
    {
        startShow = false;

        for (int i = 0; i < obstacleInfoList.Length; i++)
        {
            obstacleInfoList[i].isSpawned = false;
        }

        for (int i = 0; i < monsterInfoList.Length; i++)
        {
            monsterInfoList[i].isSpawned = false;
        }

        // Runs across frames, so the returns are spread out instead of happening in one frame.
        StartCoroutine("PutbackObstaclesCoroutine");
    }

    private IEnumerator PutbackObstaclesCoroutine()
    { 
        if (obstacleObjs != null && obstacleObjs.Length > 0)
        {
            // yield return 1 resumes on the next frame, so one slot is handled per frame, empty
            // slots included.
            for (int i = obstacleObjs.Length - 1; i >= 0; --i)
            {
                if (obstacleObjs[i] != null)
                {
                    SpawnManager.Instance.AddObjectToPool(obstacleObjs[i]);
                }
                yield return 1;
            }

            obstacleObjs = null;
            obstacleComps = null;
        }

        if (props != null)
        {
            for (int i = 0; i < props.Length; i++)
            {
                // Only props still parented to this group are pooled; one reparented elsewhere is
                // left alone.
                if (props[i] != null && props[i].transform.parent == Self)
                {
                    SpawnManager.Instance.AddObjectToPool(props[i]);
                    yield return 1;
                }
            }
            props = null;
        }

        if (pickupGroups != null)
        {
            for(int i = 0; i < pickupGroups.Length; i++)
            {
                // Pickups are hidden only for groups that were shown. The group objects were
                // created with new GameObject, so they are destroyed rather than pooled.
                if (pickupGroups[i].isSpawned)
                {
                    for (int j = 0; j < pickupGroups[i].pickupArr.Length; j++) 
                    {
                        pickupGroups[i].HidePickup(j);
                    }
                }

                pickupGroups[i].isSpawned = false;

                Destroy(pickupGroups[i].gameObject);
                yield return 1;
            }

            pickupGroups = null;
        }

        if (monsterObjs != null)
        {
            for (int i = monsterObjs.Length - 1; i >= 0; --i)
            {
                if (monsterObjs[i] != null && monsterObjs[i].transform.parent == Self)
                {
                    SpawnManager.Instance.AddObjectToPool(monsterObjs[i]);
                    MonsterManager.Instance.RemoveMonsterOutGround(monsterObjs[i].transform);
                }
                yield return 1;
            }
            monsterObjs = null;
        }

        // Sent from the parent, so the parent and its ancestors receive
        // OnPutbackObstaclesObstacleOver once everything is back.
        transform.parent.SendMessageUpwards("OnPutbackObstaclesObstacleOver");
    }

    /// <summary>
    /// Editor tool that converts child objects into the info arrays and deletes the children.
    /// Obstacles are read from direct children only; props, pickup groups and monsters are found at
    /// any depth, inactive ones included. A kind with no children keeps its previous array.
    /// </summary>
    [ContextMenu("SerializeObstacles")]
    public void SerializeObstacles()
    {
        List<ObstacleComponent> obsList = new List<ObstacleComponent>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            if (transform.GetChild(i).GetComponent<ObstacleComponent>() != null)
            {
                // An obstacleID of 0 aborts during collection, before anything is destroyed, so
                // all children and arrays stay as they were.
                if (transform.GetChild(i).GetComponent<ObstacleComponent>().obstacleID == 0)
                {
                    Debug.LogError(transform.GetChild(i).name + " 的 ObstacleID == 0");
                    return;
                }
                obsList.Add(transform.GetChild(i).GetComponent<ObstacleComponent>());
            }
        }
        if (obsList != null && obsList.Count > 0)
        {
            obstacleInfoList = new ObstacleComponentFieldInfo[obsList.Count];
            // Each info lands at the index of its source, so the list order survives the destroys.
            for (int i = obsList.Count - 1; i >= 0; --i)
            {
                obstacleInfoList[i] = obsList[i].Serialized();
                DestroyImmediate(obsList[i].gameObject);
            }

            // Sorted here by local z; at runtime SortGroupObjects reorders the entries by distance
            // from the Ground start point.
            Array.Sort(obstacleInfoList, (p1, p2) => p1.localPosition.z.CompareTo(p2.localPosition.z));
        }

        PropSpawn[] prop = GetComponentsInChildren<PropSpawn>(true);
        if (prop != null && prop.Length != 0)
        {
            propSpawnInfos = new PropSpawnInfo[prop.Length];
            for (int i = prop.Length - 1; i >= 0; --i)
            {
                propSpawnInfos[i] = prop[i].Serialize();
                DestroyImmediate(prop[i].gameObject);
            }
        }

        // Also keeps the components in pickupGroups, although their objects are destroyed below.
        pickupGroups = GetComponentsInChildren<PickupSpawnGroup>(true);
        if (pickupGroups != null && pickupGroups.Length != 0)
        {
            pickupSpawnGroupInfos = new PickupSpawnGroupInfo[pickupGroups.Length];
            for (int i = pickupGroups.Length - 1; i >= 0; --i)
            {
                // Serialize is called on the group before GetInfo reads the result.
                pickupGroups[i].Serialize();

                pickupSpawnGroupInfos[i] = pickupGroups[i].GetInfo();
                DestroyImmediate(pickupGroups[i].gameObject);
            }
        }

        monsterCtrls = GetComponentsInChildren<MonsterControl>(true);
        if (monsterCtrls != null && monsterCtrls.Length != 0)
        {
            monsterInfoList = new MonsterFieldInfo[monsterCtrls.Length];
            for (int i = monsterCtrls.Length - 1; i >= 0; --i)
            {
                monsterInfoList[i] = MonsterFieldInfo.CreateMonsterFieldInfo(monsterCtrls[i]);
                DestroyImmediate(monsterCtrls[i].gameObject);
            }
        }
    }

    /// <summary>
    /// Editor tool that rebuilds children from the info arrays through GetSpawnObjectInEdit. Each
    /// kind is rebuilt only when no active child of that kind exists, so a second run does not
    /// duplicate objects.
    /// </summary>
    [ContextMenu("DeserializeObstacles")]
    public void DeserializeObstacles()
    {
        if (obstacleInfoList != null && obstacleInfoList.Length != 0)
        {
            if (GetComponentsInChildren<ObstacleComponent>() == null || GetComponentsInChildren<ObstacleComponent>().Length == 0)
            {
                for (int i = 0; i < obstacleInfoList.Length; i++)
                {
                    GameObject obstacleObj = SpawnManager.Instance.GetSpawnObjectInEdit(obstacleInfoList[i].obstacleID);
                    if (obstacleObj != null)
                    {
                        obstacleObj.transform.parent = this.transform;
                        ObstacleComponent comp = obstacleObj.GetComponent<ObstacleComponent>();
                        comp.Deserialize(obstacleInfoList[i]);
                    }
                }
            }

        }

        if (propSpawnInfos != null)
        {
            if (GetComponentsInChildren<PropSpawn>() == null || GetComponentsInChildren<PropSpawn>().Length == 0)
            {
                for (int i = 0; i < propSpawnInfos.Length; i++)
                {
                    GameObject propObj = SpawnManager.Instance.GetSpawnObjectInEdit(SpawnType.道具, propSpawnInfos[i].spawnID);
                    if (propObj != null)
                    {
                        propObj.transform.parent = this.transform;
                        PropSpawn prop = propObj.GetComponent<PropSpawn>();
                        prop.DeSerialize(propSpawnInfos[i]);
                    }
                }
            }

        }

        if (pickupSpawnGroupInfos != null)
        {
            if (GetComponentsInChildren<PickupSpawn>() == null || GetComponentsInChildren<PickupSpawn>().Length == 0)
            {
                // The editor path adds SpawnCreater and calls Deserialize on each group.
                CreatePickups();
            }
        }

        if (monsterInfoList != null && monsterInfoList.Length != 0)
        {
            if (GetComponentsInChildren<MonsterControl>() == null || GetComponentsInChildren<MonsterControl>().Length == 0)
            {
                for (int j = 0; j < monsterInfoList.Length; j++)
                {
                    GameObject monsterObj = SpawnManager.Instance.GetSpawnObjectInEdit(SpawnType.怪物, monsterInfoList[j].monsterID);
                    if (monsterObj != null)
                    {
                        monsterObj.transform.parent = transform;
                        MonsterControl monsCtrl = monsterObj.GetComponent<MonsterControl>();
                        monsterInfoList[j].SetMonsterFileInfo(monsCtrl);
                    }
                }
            }
        }
    }

    //生成组内Pickup物体
    private bool CreatePickups(bool isEditor = true)
    {
        // With no pickup infos it returns false and builds nothing; otherwise it raises startShow
        // and replaces pickupGroups.
        if (pickupSpawnGroupInfos == null || pickupSpawnGroupInfos.Length == 0)
        {
            return false;
        }

        startShow = true;
        pickupGroups = new PickupSpawnGroup[pickupSpawnGroupInfos.Length];

        for (int j = 0; j < pickupSpawnGroupInfos.Length; j++)
        {
            PickupSpawnGroupInfo info = pickupSpawnGroupInfos[j];

            // Each group is a new empty object, named from the info and placed at the stored local
            // pose.
            GameObject spawnGroupObj = new GameObject();
            spawnGroupObj.transform.parent = transform;
            spawnGroupObj.name = info.groupName;
            spawnGroupObj.transform.localPosition = info.position;
            spawnGroupObj.transform.localRotation = info.rotation;

            PickupSpawnGroup group = spawnGroupObj.AddComponent<PickupSpawnGroup>();
            group.spawnID = info.pickupID;
            group.spawnGroupType = info.groupType;
            group.position = new Vector3[info.pickUpsPos.Length];
            // Positions are copied into a new array, so the group does not share the info's array.
            info.pickUpsPos.CopyTo(group.position, 0);

            pickupGroups[j] = group;
            // Only the editor path adds SpawnCreater, copies the spline points and gold count, and
            // deserializes the group.
            if (isEditor)
            {
                var creater = spawnGroupObj.AddComponent<SpawnCreater>();
                creater.splinePointsPos = new Vector3[info.splinePointsPos.Length];
                creater.goldNum = info.pickupNum;
                info.splinePointsPos.CopyTo(creater.splinePointsPos, 0);
                group.Deserialize();
            }
        }
        return true;
    }
}
