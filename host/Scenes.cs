using System.Collections.Generic;
using UnityEngine;

// The scenes: Unity's scene files are not written, so each builder creates the root objects its scene
// holds, with the game's classes, inactive first so that every Awake runs once all of them are there.
public static class Scenes
{
    public const string UIRootName = "UIRoot";

    public static void Start(string saveFolder)
    {
        Engine.Reset();
        Engine.PersistentDataPath = saveFolder;
        Engine.RegisterScene(0, "Loading", BuildLoading);
        Engine.RegisterScene(LTUIInterface.MENU_SCENE_INDEX, "Menu", BuildMenu);
        Engine.RegisterScene(LTUIInterface.GAME_SCENE_INDEX, "Game", BuildGame);
        Engine.RegisterScene(LTUIInterface.ENDLESS_SCENE_INDEX, "Endless", BuildEndless);
        Engine.RegisterScene(LTUIInterface.TOWER_ENDLESS_SCENE_INDEX, "TowerEndless", BuildTowerEndless);
        Engine.RegisterScene(LTUIInterface.DALUANDOU_SCENE_INDEX, "Daluandou", BuildDaluandou);
        Application.LoadLevel(0);
        Engine.RunFrames(1);
    }

    // Scene 0: the managers that live through every scene, and the loading screen under the UI root.
    static void BuildLoading()
    {
        List<GameObject> objects = new List<GameObject>();
        GameObject root = Add(objects, UIRootName, typeof(UIManager), typeof(UIScaleSet));
        GameObject camera = Add(objects, "Camera", typeof(Camera), typeof(UICamera), typeof(SetLiuHaiCameraRect));
        camera.GetComponent<SetLiuHaiCameraRect>().uiCamera = camera.GetComponent<Camera>();
        camera.transform.SetParent(root.transform, false);
        Add(objects, "LTUIInterface", typeof(LTUIInterface));
        Add(objects, "MusicManager", typeof(MusicManager));
        Add(objects, "SDKManager", typeof(SDKManager)).GetComponent<SDKManager>().scriptDefineSymbol = "";
        Add(objects, "AldeniaManager", typeof(AldeniaManager), typeof(UIListenerSDKMessage));
        Add(objects, "ConfigUpdateManager", typeof(ConfigUpdateManager));
        Add(objects, "DataController", typeof(DataController), typeof(RolePropertyManager), typeof(UIPushManager),
            typeof(ElectricManager), typeof(GiftManager), typeof(MonthGiftMgr), typeof(SignInManager),
            typeof(KillBeastManager), typeof(ScoreLotteryManager), typeof(ActiveValueManager),
            typeof(RoleWeaponManager), typeof(SpecialMonsterGeneratorManager), typeof(PetRewardManager));
        objects.Find(o => o.name == "DataController").GetComponent<KillBeastManager>().RefreshTimeHour = new float[] { 1f, 2f, 4f };
        foreach (System.Type kept in new[] { typeof(VipManager), typeof(PromotionManager), typeof(UIRedPaperManager),
            typeof(EndlessManager), typeof(MonsterTypeManager), typeof(MonsterDropManager), typeof(RankManager),
            typeof(PetModelManager), typeof(ProjectControl), typeof(DataController).Assembly.GetType("ErrorUnload") })
        {
            Add(objects, kept.Name, kept);
        }
        objects.Find(o => o.name == "PetModelManager").GetComponent<PetModelManager>().m_PetModels = new GameObject[0];
        GameObject loading = (GameObject)Object.Instantiate(Resources.Load("UI/LoadingGamePanel", typeof(GameObject)));
        loading.SetActive(false);
        loading.transform.SetParent(root.transform, false);
        objects.Add(loading);
        foreach (GameObject go in objects)
        {
            go.SetActive(true);
        }
    }

    // Scene 1: the menu's 3-D backdrop, the Start object; the menu panels come through UIManager.
    static void BuildMenu()
    {
        GameObject start = (GameObject)Object.Instantiate(Resources.Load("Scenes/Start", typeof(GameObject)));
        start.SetActive(false);
        start.name = "Start";
        StartSceneCtrl ctrl = start.GetComponent<StartSceneCtrl>();
        ctrl.CGStartPrefab = Resources.Load("CG/CGStart", typeof(GameObject)) as GameObject;
        GameObject menu = new GameObject("UIMusicManager");
        menu.SetActive(false);
        menu.AddComponent<AudioSource>();
        UIMusicManager music = menu.AddComponent<UIMusicManager>();
        music.MenuBGM = (AudioClip)Resources.Load("Audios/MenuBGM", typeof(AudioClip));
        music.roles = new AudioClip[RoleManager.instance.GetRoleCount()];
        for (int i = 0; i < music.roles.Length; i++)
        {
            music.roles[i] = (AudioClip)Resources.Load("Audios/Role" + (i + 1), typeof(AudioClip));
        }
        start.SetActive(true);
        menu.SetActive(true);
    }

    // The game scene: GameControl, the run's managers, the player and the camera (Resources/Scenes/Game.prefab);
    // GameControl.Start lays the track and starts the run.
    static void BuildGame()
    {
        GameObject game = (GameObject)Object.Instantiate(Resources.Load("Scenes/Game", typeof(GameObject)));
        game.name = "Game";
    }

    // The other modes' scenes: the game scene, and what the mode adds to it (Resources/Scenes/<mode>.prefab).
    static void BuildEndless()
    {
        BuildMode("Endless");
    }

    static void BuildTowerEndless()
    {
        BuildMode("TowerEndless");
    }

    static void BuildDaluandou()
    {
        BuildMode("Daluandou");
    }

    static void BuildMode(string mode)
    {
        BuildGame();
        GameObject added = (GameObject)Object.Instantiate(Resources.Load("Scenes/" + mode, typeof(GameObject)));
        added.name = mode;
        // the modes play the player's animations and reach its model (the defense line's crouch, the pet boss's rewards
        // flying at it): the controllers the player prefab's wiring holds
        PlayerControl player = Object.FindObjectOfType<PlayerControl>();
        player.playerAnimCtrl = player.gameObject.AddComponent<AnimatorControl>();
        player.playerModelCtrl = player.gameObject.AddComponent<PlayerModelController>();
        if (added.GetComponentInChildren<MonsterGeneratorManager>() != null)
        {
            GroundManager.Instance.mapId = 2;   // the open field (Grounds/Ground_1_2) where the line is held
        }
    }

    static GameObject Add(List<GameObject> objects, string name, params System.Type[] components)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        foreach (System.Type type in components)
        {
            if (go.GetComponent(type) == null)
            {
                go.AddComponent(type);
            }
        }
        objects.Add(go);
        return go;
    }
}
