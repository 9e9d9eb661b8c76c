/*
 * A Unity component, reachable through a static instance, that holds per-pet prefab and model
 * arrays and hands out new instances of pet models, eggs, shadows and spine objects. Start keeps
 * it across scenes and runs Initialize. Initialize sizes four arrays from the pet config count and
 * fills them either straight from Resources or through a coroutine that downloads an asset bundle
 * for each missing model. Every download goes through the one m_PetAssetFromWWW field, which
 * LoadModelFormWWW reads after the yield, and CancelDownLoadPetAsset uses coroutineId to pick
 * which named coroutine to stop. Ids may arrive offset by 31, and most getters subtract 31 from
 * ids of 31 or more before indexing.
 */
using UnityEngine;
using System.Collections;

public class PetModelManager : MonoBehaviour {
    
    /// <summary>
    /// Resources-relative folders; names are built as prefix + (index + 1), so array slot i maps to
    /// asset number i + 1.
    /// </summary>
    public const string PREFAB_EGG_PATH = "Pets/SpriteModel/";
    public const string Pet_PREFAB_PATH = "Pets/Prefab/";
    public const string Model_PATH = "Pets/Model/";
    public const string PetSpine_PATH = "Pets/PetSpine/";

    public string VERSION = "V1";

    public bool isLoadLocal =false;
    public GameObject m_EggPrefab;
    public GameObject m_SuperEggPrefab;
    public GameObject m_EggShadowPrefab;
    public GameObject[] m_PetModels;
    public GameObject[] m_PetGameModels;
    public GameObject[] m_PetPrefabs;
    public GameObject[] gamePetPrefabs;
    /// <summary>
    /// Shared by InitPetPrefab_Cor, LoadPetAsset and InitAllPetPrefab_Cor; LoadModelFormWWW reads
    /// whatever it holds, so a second download started before the first finishes replaces it.
    /// </summary>
    public WWW m_PetAssetFromWWW;
    /// <summary>
    /// Set in Awake, so SharedPetModelManager returns null until a component has woken, and the
    /// last one to wake replaces the earlier one.
    /// </summary>
    private static PetModelManager m_Instance;

    //动态加载	 
    public GameObject[] m_PetSpines;

	string m_ServerURL = "https://assets.example/236/";
    /// <summary>
    /// Set to 1 by LoadPetAsset and 2 by InitAllPetPrefab_Cor; only CancelDownLoadPetAsset resets
    /// it to 0.
    /// </summary>
    int coroutineId = 0;

    public void Awake()
    {
        m_Instance = this;
    }



	public void Start() {
		// 再次加载时避免重复加载
		DontDestroyOnLoad (this);
		Initialize ();
    }
    public static PetModelManager SharedPetModelManager()
    {
        return m_Instance;
    }

    public void Initialize() {
        InitPetPrefabs();
        InitPetSpines();
    }

    void InitPetPrefabs() {
        // Only runs when the serialized array exists and is empty; a null or already filled array
        // leaves all four arrays as they are.
        if (m_PetModels != null && m_PetModels.Length == 0) {
            // For example, a count of 5 gives slots 0–4, which load assets numbered 1–5.
            int totalPetCount = PetManager.SharedPetManager().m_PetConfigs.m_TotalPetCount;
            m_PetPrefabs = new GameObject[totalPetCount];
            m_PetModels = new GameObject[totalPetCount];
            gamePetPrefabs = new GameObject[totalPetCount];
            m_PetGameModels = new GameObject[totalPetCount];
            if (!isLoadLocal)//网络加载
            {
                StartCoroutine("InitPetPrefab_Cor");
            }
            else {                        
				// Local branch: both model arrays load the same path, and any missing asset simply
				// stays null with no download attempted.
				for (int i = 0; i < m_PetPrefabs.Length; i++) {
					m_PetPrefabs [i] = Resources.Load (Pet_PREFAB_PATH + "Pet_UI_" + (i + 1), typeof(GameObject)) as GameObject;
					gamePetPrefabs [i] = Resources.Load (Pet_PREFAB_PATH + "Pet_Game_" + (i + 1), typeof(GameObject)) as GameObject;
					m_PetModels [i] = Resources.Load (Model_PATH + "Pet_Game_" + (i + 1), typeof(GameObject)) as GameObject;
					m_PetGameModels [i] = Resources.Load (Model_PATH + "Pet_Game_" + (i + 1), typeof(GameObject)) as GameObject;
                }
            }
        }
    }

    IEnumerator InitPetPrefab_Cor()
    { 
        for (int i = 0; i < m_PetPrefabs.Length; i++) {

			m_PetPrefabs [i] = Resources.Load (Pet_PREFAB_PATH + "Pet_UI_" + (i + 1), typeof(GameObject)) as GameObject;
            gamePetPrefabs[i] = Resources.Load(Pet_PREFAB_PATH + "Pet_Game_" + (i+1), typeof(GameObject)) as GameObject;
            // Both arrays reference the same loaded object, so later null checks on either one
            // agree.
            m_PetModels[i] = m_PetGameModels[i] = Resources.Load(Model_PATH + "Pet_Game_" + (i+1), typeof(GameObject)) as GameObject;
            // A model missing from Resources is downloaded only if the player holds the pet item,
            // the atlas flag is set, or a saved flag says it was fetched before.
            if (m_PetModels[i] == null)
            {
                PetAttribute petAttr = PetManager.SharedPetManager().GetPetAttribute(i);              
                Item petItem = ItemManager.instance.GetItem(petAttr.m_Config.m_PetId);
                bool isModelLoad=GetIsPetModelLoaded(petItem.itemId);
                if (petItem.Count > 0 || PetManager.SharedPetManager().IsPetAtlasLoad||isModelLoad)
                {
                    // The config version is passed as the cache version, so a cached bundle is
                    // reused until that version changes.
                    m_PetAssetFromWWW = WWW.LoadFromCacheOrDownload(m_ServerURL + GetPetAssetBundleFileName(i), petAttr.m_Config.m_Version);
                    // Waiting here makes the pets download one after another, never in parallel.
                    yield return m_PetAssetFromWWW;
                    Debug.Log(m_PetAssetFromWWW);
                    LoadModelFormWWW(i);
                }
            }
        }
    }

    public void LoadModelFormWWW(int petid)
    {
        // On success, loads "Pet_Game_<petid+1>" from the bundle into both arrays, saves the flag
        // and raises the event, both keyed by petid + 31. For example, petid 2 loads "Pet_Game_3"
        // and reports 33. On error, it only logs and the slot stays null.
        if (string.IsNullOrEmpty(m_PetAssetFromWWW.error))
        {
            m_PetModels[petid] = m_PetGameModels[petid] = m_PetAssetFromWWW.assetBundle.LoadAsset("Pet_Game_" + (petid + 1)) as GameObject;
            SetIsPetModelLoaded(petid + 31);            
            PetUIDowloadEvent e = new PetUIDowloadEvent(petid + 31);
            GameEventDispatcher.dispatcherEvent("PetUIDowloadEvent", e); 
        }
        else
        {
            Debug.LogError("LoadFromCache ----->" + m_ServerURL + GetPetAssetBundleFileName(petid) + " Error. " + m_PetAssetFromWWW.error);
        }
    }

    public string GetPetAssetBundleFileName(int petId)
    {
        // For example, 33 becomes 2 and gives "pet3_46.unity3d", the same name that 2 gives
        // directly.
        if (petId >= 31)
        {
            petId -= 31;
        }
        return "pet" + (petId + 1) + "_46.unity3d";
    }
    private bool GetIsPetModelLoaded(int petId)
    {
        // A stored value of 0 (the default) means the model is not yet loaded; SetIsPetModelLoaded
        // writes 1.
        return PlayerUtils.GetInt("IsPetModelLoaded" + petId, 0) != 0;
    }
    private void SetIsPetModelLoaded(int petId)
    {
        PlayerUtils.Save("IsPetModelLoaded" + petId, 1);
    }
    


    #region-- 获取预设、模型 --
    /// <summary>
    /// The egg prefab is loaded once into m_EggPrefab, and each call returns a fresh clone named
    /// "PetEgg", or null if the asset cannot be found.
    /// </summary>
    public GameObject GetPetEggModel(int id = 0) {

        if(id >= 31)
        {
            id -= 31;
        }
        if (m_EggPrefab == null) {
			m_EggPrefab = Resources.Load(PREFAB_EGG_PATH+"PetEgg", typeof(GameObject)) as GameObject;
        }

        if (m_EggPrefab != null) {
            GameObject petegg = (GameObject)Instantiate(m_EggPrefab);
            petegg.name = "PetEgg";
            // Unloads Resources assets that nothing references any more; the prefab cached in the
            // field stays referenced, so it is kept.
            Resources.UnloadUnusedAssets();
			return petegg;
        } else {
            return null;
        }
    }




    /// <summary>
    /// 获取影子模型
    /// </summary>
    public GameObject GetPetShadowModel(int id) {

        if (id >= 31)
        {
            id -= 31;
        }
		// No caching: each call loads "PetEgg<id+1>", so id 32 becomes 1 and loads "PetEgg2".
		GameObject go= Resources.Load(PREFAB_EGG_PATH+"PetEgg" + (id+1), typeof(GameObject)) as GameObject;
        GameObject model =
            Instantiate<GameObject>(
            go
            );
        model.name = "PetEgg";
        Resources.UnloadUnusedAssets();
        return model;
    }

    public GameObject GetUIPetShadow(int id)
    {
        if (id >= 31)
        {
            id -= 31;
        }

		string path = PREFAB_EGG_PATH+"Pet_UI_Egg_" + (id + 1);
        GameObject go = Resources.Load(path, typeof(GameObject)) as GameObject;
        // Logs the full path to help trace a missing egg asset.
        if (go == null)
        {
            Debug.Log("null object path is" + path);
        }
        GameObject model = Instantiate<GameObject>(
            go
            );
        model.name = "PetEgg";
        Resources.UnloadUnusedAssets();
        return model;
    }

    /// <summary>
    /// 获取超级pet的头像预设
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public GameObject GetSuperPetEggModel(int id) {
        if (id >= 31)
        {
            id -= 31;
        }
        // The same load-once-then-clone pattern as GetPetEggModel, using the SuperEgg asset.
        if (m_SuperEggPrefab == null) {
			m_SuperEggPrefab = Resources.Load(PREFAB_EGG_PATH+"SuperEgg", typeof(GameObject)) as GameObject;
        }

        if (m_SuperEggPrefab != null) {
            GameObject petegg = (GameObject)Instantiate(m_SuperEggPrefab);
            petegg.name = "PetEgg";
            Resources.UnloadUnusedAssets();
            return petegg;
        } else {
            return null;
        }
    }

    public GameObject GetPetEggShadowModel(int id) {
        if (id >= 31)
        {
            id -= 31;
        }
        if (m_EggShadowPrefab == null) {
			m_EggShadowPrefab = Resources.Load(PREFAB_EGG_PATH+"PetEggShadow", typeof(GameObject)) as GameObject;
        }

        if (m_EggShadowPrefab != null) {
            GameObject petegg = (GameObject)Instantiate(m_EggShadowPrefab);
            petegg.name = "PetEgg";
            Resources.UnloadUnusedAssets();
            return petegg;
        } else {
            return null;
        }
    }

    public bool IsLoadPetModel(int petId)
    {
        // Expects the offset id: 33 checks slot 2.
        return m_PetGameModels[petId - 31] != null;
    }

    public GameObject GetCurUIPetModel() {
        return GetUIPetModel(PetManager.SharedPetManager().GetSelectedPetId());
    }

    public GameObject GetUIPetModel(int id) {
        return GetPetModel(id, ModelType.UI);
    }

    public GameObject GetCurPetModel() {
        return GetPetModel(PetManager.SharedPetManager().GetSelectedPetId());
    }

    /// <summary>
    /// 获取pet的模型
    /// </summary>
    /// <param name="id">宠物ID</param>
    /// <param name="type">模型类型</param>
    /// <returns>宠物模型</returns>
    public GameObject GetPetModel(int id, ModelType type = ModelType.UI) {

        // With no model in the slot, UI requests get a spine object and other requests get the
        // numbered egg. Otherwise the method clones the container prefab and the model, puts the
        // model under the container and prepares it for its use.
        if (id >= 31)
        {
            id -= 31;
        }
        PetAttribute petAttr = PetManager.SharedPetManager().GetPetAttribute(id);
        if (m_PetGameModels[id] == null) {
            if (type == ModelType.UI)
            {
                return getPetSpine(id);
            }
            else {
                return GetPetShadowModel(id);
            }
        } else {
            // Guards the index before reading m_PetModels, because the shifted id may still be out
            // of range.
            if (id >= 0 && id < m_PetModels.Length && m_PetModels[id] != null) {
                if (type == ModelType.UI) {
                    GameObject petPrefab = (GameObject)Instantiate(m_PetPrefabs[id]);
                    GameObject model = (GameObject)Instantiate(m_PetModels[id]);
                    // Parenting first and then resetting the local transform places the model at
                    // the container's origin, whatever transform the model asset was saved with.
                    model.transform.parent = petPrefab.transform;
                    model = InitChildModelTransform(model);
                    // The UI path starts the container's PetAnimsCtrl, then moves the whole
                    // hierarchy to the UI layer.
                    petPrefab.GetComponent<PetAnimsCtrl>().Init();
                    return InitUIModel(petPrefab);
                } else {
                    GameObject petPrefab = (GameObject)Instantiate(gamePetPrefabs[id]);
                    GameObject model = (GameObject)Instantiate(m_PetGameModels[id]);
                    model.transform.parent = petPrefab.transform;
                    model = InitChildModelTransform(model);
                    // The game path sends AutoFit to the container's components instead of setting
                    // a layer.
                    petPrefab.SendMessage("AutoFit");
                    return petPrefab;
                }
            } else {
                return null;
            }
        }
    }

    /// <summary>
    /// Resets position, rotation and scale relative to the new parent; the same object is returned
    /// so calls can be chained.
    /// </summary>
    GameObject InitChildModelTransform(GameObject model) {
        model.transform.localPosition = Vector3.zero;
        model.transform.localRotation = Quaternion.identity;
        model.transform.localScale = Vector3.one;
        return model;
    }

    public GameObject InitUIModel(GameObject model) {
		// Looks for "cushion" only under the first child of the container and turns its renderer
		// on if one is found.
		Transform cushion = model.transform.GetChild(0).FindChild("cushion");
		if (cushion != null) {
			cushion.GetComponent<MeshRenderer>().enabled = true;
		}
        if (model != null) GameUtil.SetGameObjectLayer(model, LayerMask.NameToLayer("UI"));
        return model;
    }

    

    /// <summary>
    /// 获取关卡里面的pet的模型
    /// </summary>
    /// <param name="id">宠物ID</param>
    /// <param name="type">模型类型</param>
    /// <returns>宠物模型</returns>
    public GameObject GetPetModelInLevel(int id, ModelType type = ModelType.UI) {

        if (id >= 31)
        {
            id -= 31;
        }

        // Unlike GetPetModel, a missing model in a level falls back to the UI egg shadow rather
        // than a spine object.
        if (m_PetGameModels[id] == null)
        {
            return GetUIPetShadow(id);
        }
        else
        {
            return  GetPetModel(id,type);
        }
    }



    #endregion



    #region-- 加载 --
    
    /// <summary>
    /// 加载pet资源
    /// </summary>
    /// <param name="petID">pet id</param>
    /// <returns></returns>
    IEnumerator LoadPetAsset(int petID) {
        // curLoadId keeps the id as passed, before the 31 offset is removed.
        curLoadId = petID;
        if (petID >= 31)
        {
            petID -= 31;
        }
        string assetBundleFileName = GetPetAssetBundleFileName(petID);
        // Marks this coroutine so that CancelDownLoadPetAsset stops "LoadPetAsset" by name.
        coroutineId = 1;
        m_PetAssetFromWWW = WWW.LoadFromCacheOrDownload(m_ServerURL + assetBundleFileName, PetManager.SharedPetManager().GetPetAttribute(petID).m_Config.m_Version);
        yield return m_PetAssetFromWWW;
        LoadModelFormWWW(petID);
    }

    public delegate void LoadModelCallBack();
    LoadModelCallBack m_LoadModelcb;
    /// <summary>
    /// The callback is stored and called only after the whole loop finishes, so a cancelled pass
    /// never calls it.
    /// </summary>
    public void InitAllPetPrefabs(LoadModelCallBack callBack) {
        Debug.Log("InitAllPetPrefabs");
        m_LoadModelcb = callBack;
        Debug.Log(m_PetPrefabs.Length);
        StartCoroutine("InitAllPetPrefab_Cor");
    }

    int loadIndex = 0;
    IEnumerator InitAllPetPrefab_Cor()
    {
        // loadIndex is reset when i is 0 and goes up once per finished download, failed ones
        // included; with three missing models GetLoadIndex reads 1, 2, then 3.
        for (int i = 0; i < m_PetPrefabs.Length; i++) {
            if(i==0)
            {
                loadIndex = 0;
            }
            if (m_PetModels[i] == null)
            {
                PetAttribute petAttr = PetManager.SharedPetManager().GetPetAttribute(i);
                Debug.Log("InitAllPetPrefab_Co");
                coroutineId = 2;
                m_PetAssetFromWWW = WWW.LoadFromCacheOrDownload(m_ServerURL + GetPetAssetBundleFileName(i), petAttr.m_Config.m_Version);
                yield return m_PetAssetFromWWW;
                loadIndex++;
                LoadModelFormWWW(i);
            }
        }
        if (m_LoadModelcb != null)
        {
            m_LoadModelcb();
        }
    }

    public int GetLoadIndex()
    {
        return loadIndex;
    }

    public int curLoadId = -1;
    /// <summary>
    /// 取消下载资源
    /// </summary>
    public void CancelDownLoadPetAsset() {
        // Disposes the current download before stopping the coroutine by name; with coroutineId 0
        // it only disposes.
        m_PetAssetFromWWW.Dispose();
        Debug.Log("coroutineId  LoadPetAsset  " + coroutineId);
        if (coroutineId == 1)
        {
            Debug.Log("coroutineId  LoadPetAsset  " + coroutineId);
            StopCoroutine("LoadPetAsset");
            coroutineId = 0;
        }
        else if (coroutineId == 2)
        {
            Debug.Log("coroutineId  InitAllPetPrefab_Cor  " + coroutineId);
            StopCoroutine("InitAllPetPrefab_Cor");
            coroutineId = 0;
        }
        
    }
    #endregion

    #region-- 其他 --
    /// <summary>
    /// 检查pet是否全部加载完成
    /// </summary>
    /// <returns></returns>
    public bool IsAllPetLoaded() {
		// Loops over the length of m_PetPrefabs but checks m_PetModels, because InitPetPrefabs
		// gives both arrays the same size.
		for (int i = 0; i < m_PetPrefabs.Length; i++) {
			if (m_PetModels [i] == null) {
				return false;
			}
		}
        return true;
    }

    /// <summary>
    /// 获取未加载pet的个数
    /// </summary>
    /// <returns></returns>
    public int GetNullModelCount() {
        int loadingCount = 0;
        // Counts the slots still empty, meaning their models are not yet loaded or downloaded.
        foreach (GameObject pet in m_PetModels) {
            if (pet == null) {
                loadingCount++;
            }
        }
        Debug.Log("loadingCount:" + loadingCount);
        return loadingCount;
    }
    #endregion


    #region --动态加载模型--

    /// <summary>
    /// 初始化spine
    /// </summary>
    public void InitPetSpines()
    {
        // Four fixed slots holding pet2 to pet5, so slot k holds "pet" + (k + 2).
        m_PetSpines = new GameObject[4];
        for (int i = 0; i < m_PetSpines.Length; i++)
        {
            string path = PetSpine_PATH + "pet" + (i + 2);
            m_PetSpines[i] = Resources.Load(path, typeof(GameObject)) as GameObject;
            if (m_PetSpines[i] == null)
            {
                Debug.LogError(path + " does not exist.");
            }
        }
    }

    public GameObject getPetSpine(int id)
    {
        GameObject petObj = null;
        // The shift applies only above 31, so 31 itself stays 31.
        if (id > 31)
            id -= 31;
        // Ids 1–4 use the cached slot id − 1, which is the same "pet" + (id + 1) asset: for
        // example, id 2 uses slot 1, which holds "pet3". Any other id loads that path directly.
        if (id >= 1 && id - 1 < m_PetSpines.Length && m_PetSpines[id - 1] != null)
        {
            petObj = GameObject.Instantiate(m_PetSpines[id-1]) ;
        }
        else {
            string path = PetSpine_PATH + "pet" + (id+1);
            GameObject petRes = Resources.Load(path, typeof(GameObject)) as GameObject;
            if (petRes == null)
            {
                Debug.LogError(path + " does not exist.");
            }
            petObj = GameObject.Instantiate(petRes);
            Resources.UnloadUnusedAssets();
        }
        petObj.name = "PetSpine";
        return petObj;
    }
    #endregion
}
