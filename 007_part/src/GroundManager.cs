/*
 * Keeps a chain of Ground segments ahead of the player. Initialize builds groundCount segments end
 * to end; Update advances curGround whenever the player passes its end, and segments more than one
 * behind are moved to the front. Segments are instantiated from Resources prefabs named by scene
 * and map id, and each prefab is loaded once. The grounds list, curGround and every nextGround
 * link must stay consistent, since Update and GetTrackInfo walk the links.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 赛道管理：在玩家前方接续摆放赛道，玩家经过后把身后的赛道回收到最前方
/// </summary>
public class GroundManager : MonoBehaviour
{
    private static GroundManager instance;
    public static GroundManager Instance
    {
        get
        {
            if (instance == null)
                instance = GameObject.FindObjectOfType<GroundManager>();
            return instance;
        }
    }

    public string groundPath = "Grounds/Ground_";   //赛道prefab路径：路径+场景id_地图id
    public int groundCount = 4;                     //同时摆放的赛道数
    public int SceneID = 1;
    public int mapId = 1;
    public int tutorialMapId = 0;                   //新手教学的地图，教学时放在最前面
    public bool isReverse = false;
    public int bossMapId = 3;                       //击杀Boss关卡：Boss所在的地图，第二段
    public int bossLevelMapId = 4;                  //击杀Boss关卡：其余赛道的地图（空地）
    private bool hasBossGround;
    [HideInInspector]
    public Ground curGround;
    [HideInInspector]
    public SplineController splineCtrl;
    public MapRandom mapRandom;
    public bool isPetBossModel; public void EnterPetBossModel(bool enter) { isPetBossModel = enter; }   //宠物Boss战中
    private List<Ground> grounds = new List<Ground>();
    private Dictionary<string, GameObject> groundPrefabs = new Dictionary<string, GameObject>();
    /// <summary>
    /// The last track info found, returned again when no segment is current.
    /// </summary>
    private TrackInfo lastTrackInfo;
    private int levelID = -1;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public void Initialize()
    {
        // Destroys the previous run's segments so the list starts empty.
        foreach (Ground ground in grounds)
            Destroy(ground.gameObject);
        grounds.Clear();
        // The tutorial segment, when present, comes first at the manager's position.
        if (TutorialManager.Instance != null && TutorialManager.Instance.IsTutorial)
            AddGround(LoadGround(SceneID, tutorialMapId));
        // hasBossGround is set only by InitLevelModel, which must run before this for a boss
        // level.
        if (hasBossGround)
            AddBossGround();
        // After a boss setup mapId is already bossLevelMapId, so the filler segments are empty
        // ground.
        while (grounds.Count < groundCount)
            AddGround(LoadGround(SceneID, mapId));
        // Play starts on the first segment.
        curGround = grounds[0];
    }

    /// <summary>
    /// 关卡模式：按关卡记录场景
    /// </summary>
    public void InitLevelModel(int levelID)
    {
        this.levelID = levelID;
        // Requires LevelModelManager.Instance; only KillBoss levels get the boss layout.
        hasBossGround = LevelModelManager.Instance.levelType == LevelType.KillBoss;
    }

    /// <summary>
    /// 击杀Boss关卡：一段空地之后是Boss所在的赛道，其余都是空地
    /// </summary>
    void AddBossGround()
    {
        // Changes mapId for the rest of the run, so later and recycled segments are also empty
        // ground.
        mapId = bossLevelMapId;
        AddGround(LoadGround(SceneID, mapId));
        AddGround(LoadGround(SceneID, bossMapId));
    }

    /// <summary>
    /// 向后奔跑（Boss战）：玩家身后不足一段赛道时，在最后面接上一段
    /// </summary>
    void AddGroundBehind(Vector3 playerPos)
    {
        Ground first = grounds[0];
        Vector3 length = first.EndPoint.position - first.StartPoint.position;
        // Projects the player onto the first segment's direction. Example: length 100 with the
        // player 30 along adds a segment ending at that start; the next frame the player is 130
        // along the new first segment, more than 100, so nothing more is added.
        if (Vector3.Dot(playerPos - first.StartPoint.position, length.normalized) > length.magnitude)
            return;
        Ground ground = LoadGround(SceneID, mapId);
        // Places the new segment so that its end meets the old first segment's start.
        ground.PlaceAt(first.StartPoint.position - (ground.EndPoint.position - ground.StartPoint.position));
        ground.nextGround = first;
        grounds.Insert(0, ground);
    }

    /// <summary>
    /// 切换场景和地图：之后摆放的赛道用新的地图，changeCurGround时立即替换前方的赛道
    /// </summary>
    public void ChangeCurGroundByConfig(int sceneId, int mapId, bool changeCurGround)
    {
        SceneID = sceneId;
        this.mapId = mapId;
        if (!changeCurGround)
            return;
        // Segments up to and including curGround stay; everything ahead is destroyed and rebuilt
        // with the new map.
        int cur = grounds.IndexOf(curGround);
        for (int i = grounds.Count - 1; i > cur; i--)
        {
            Destroy(grounds[i].gameObject);
            grounds.RemoveAt(i);
        }
        // Cleared so curGround never points at a destroyed segment when no new segment is needed;
        // AddGround relinks it otherwise.
        curGround.nextGround = null;
        while (grounds.Count < groundCount)
            AddGround(LoadGround(SceneID, mapId));
    }

    Ground LoadGround(int sceneId, int mapId)
    {
        // Example: with the default path, scene 1 and map 3 give "Grounds/Ground_1_3".
        string path = groundPath + sceneId + "_" + mapId;
        GameObject prefab;
        // Each path is loaded from Resources once, and the cached result is reused afterwards.
        if (!groundPrefabs.TryGetValue(path, out prefab))
        {
            prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
            groundPrefabs[path] = prefab;
        }
        GameObject go = (GameObject)Instantiate(prefab);
        go.transform.parent = transform;
        Ground ground = go.GetComponent<Ground>();
        ground.sceneId = sceneId;
        ground.mapId = mapId;
        return ground;
    }

    void AddGround(Ground ground)
    {
        if (grounds.Count > 0)
        {
            Ground last = grounds[grounds.Count - 1];
            // Start meets the previous end, so the segments form a continuous track.
            ground.PlaceAt(last.EndPoint.position);
            last.nextGround = ground;
        }
        else
        {
            // The first segment starts at the manager's own position.
            ground.PlaceAt(transform.position);
        }
        // The appended segment is the new tail, which also clears a stale link on a recycled
        // segment.
        ground.nextGround = null;
        grounds.Add(ground);
    }

    void Update()
    {
        if (curGround == null || PlayerControl.Instance == null || !Master.IsGameRun)
            return;
        Vector3 playerPos = PlayerControl.Instance.trans.position;
        // Running backwards keeps a segment behind the player.
        if (PlayerControl.Instance.character.isRunBack)
            AddGroundBehind(playerPos);
        // A loop, so a player who crosses several segments in one frame advances through each one
        // and fires the enter event for every one.
        while (curGround.nextGround != null && curGround.IsPassed(playerPos))
        {
            curGround = curGround.nextGround;
            GameEventDispatcher.dispatcherEvent(this, new CharacterEnterGroundEvent(curGround));
            RecycleGround();
        }
    }

    /// <summary>
    /// 玩家身后留一段，更早的赛道回收到最前方
    /// </summary>
    void RecycleGround()
    {
        // Keeps one segment behind curGround; example: [A,B,C,D] with curGround C moves A to the
        // end, giving [B,C,D,A].
        while (grounds.IndexOf(curGround) > 1)
        {
            Ground old = grounds[0];
            grounds.RemoveAt(0);
            // Segments of the current scene and map are reset and reused; older ones left from a
            // map change are destroyed and replaced by a fresh load.
            if (old.sceneId == SceneID && old.mapId == mapId)
            {
                old.ResetSpawns();
                AddGround(old);
            }
            else
            {
                Destroy(old.gameObject);
                AddGround(LoadGround(SceneID, mapId));
            }
        }
    }

    /// <summary>
    /// 位置所在赛道的信息
    /// </summary>
    public TrackInfo GetTrackInfo(Vector3 position)
    {
        Ground ground = curGround;
        // Follows links from curGround past every segment the position has already passed;
        // positions behind curGround get curGround's info.
        while (ground != null && ground.nextGround != null && ground.IsPassed(position))
            ground = ground.nextGround;
        if (ground != null)
            lastTrackInfo = ground.GetTrackInfo();
        // Before any successful lookup this is null.
        return lastTrackInfo;
    }

    public TrackInfo GetLastTrackInfo()
    {
        return lastTrackInfo;
    }
}
