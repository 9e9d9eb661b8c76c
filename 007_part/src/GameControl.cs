/*
 * Scene bootstrap that starts the game through a chain of callbacks. Start sets the Start state,
 * initialises data, drops, skills and the tutorial, then the level-mode or activity setup, and
 * requests asset loading. Asset load completion initialises spawning. Spawn completion initialises
 * the ground and creates the player. Player creation initialises attributes and starts the intro.
 * Each step runs only inside the previous step's callback, so this order must be kept.
 */
using UnityEngine;

public class GameControl : MonoBehaviour
{
    public bool isLevelMode;
    private static GameControl instance;
    /// <summary>
    /// Found lazily with FindObjectOfType on first access. It stays null if no GameControl is in
    /// the scene.
    /// </summary>
    public static GameControl Instance
    {
        get
        {
            if (instance == null)
                instance = GameObject.FindObjectOfType<GameControl>();
            return instance;
        }
    }
    private void Start()
    {
        Master.SetState(GameState.Start);
        GameDataManager.Initialize();
        GameDataManager.ResetInGame();
        ItemDropMgr.LevelInit();
        SkillManager.Instance.Initialize();
        TutorialManager.Instance.Initialize();

        //初始化LevelMode的配置
        if (isLevelMode)
            InitLevelMode();
        else if (ActivityManager.Instance != null)
            ActivityManager.Instance.Initialize();

        //天空盒子，0白天，1夜晚
        if (GameDataManager.getVali(G_DataType.宝箱次数, false) == -2)
        {
            SkyboxCtrl.Instance.SetSkyBoxMaterial(1);
        }
        AssetManager.Instance.LoadAsset(OnAssetLoaded);
    }

    /// <summary>
    /// 初始化LevelMode的配置
    /// </summary>
    private void InitLevelMode()
    {
        // Exceptions are logged and swallowed, so Start still goes on to asset loading when level
        // setup fails.
        try
        {
            LevelModelManager.Instance.Initialize();
            GroundManager.Instance.InitLevelModel(LevelModelManager.Instance.levelID);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    private void OnAssetLoaded()
    {
        Debug.Log("OnAssetLoaded");
        SpawnManager.Instance.Initialize(OnSpawnLoaded);
    }

    private void OnSpawnLoaded()
    {
        Debug.Log("OnSpawnLoaded");
        GroundManager.Instance.Initialize();
        PlayerControl.Instance.playerContainer.Init(OnPlayerCreated);
    }

    private void OnPlayerCreated()
    {
        PlayerControl.Instance.playerAttribute.Init();
        StartCG();
    }

    private void StartCG()
    {
        // With an intro controller, StartGame is not called here and the loading panel is not
        // hidden. Without one, the game starts at once. Background music and the start log run in
        // both cases.
        StartCGCtrl startCGCtrl = GameObject.FindObjectOfType<StartCGCtrl>();
        if (startCGCtrl != null)
            startCGCtrl.StartCG();
        else
        {
            StartGame();
            if (UIManager.instance != null)
                UIManager.instance.HidePanel("LoadGameScenePanel", false);
        }

        if (MusicManager.instance != null)
        {
            MusicManager.instance.PlayBGM1();
        }
        //记录游戏开始
        DevieceLogManager.instance.SendStartGameStep();
    }


    /// <summary>
    /// Public so code outside this class can enter the Running state and show the run panel.
    /// </summary>
    public void StartGame()
    {
        Master.SetState(GameState.Running);
        Master.SetGameMode(GameMode.NormalRun);
        if (UIManager.instance != null)
            UIManager.instance.ShowPanel("GameRunPanel");
    }
}
