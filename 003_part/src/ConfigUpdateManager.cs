/*
 * Keeps downloadable files (configs, images, particle textures, asset bundles) in step with a
 * manifest fetched from a server. Initialize suffixes the manifest name with the required version,
 * then Execute loads the locally saved manifest and the bundled default one, and loadNewConfig
 * fetches the online manifest and merges its item versions into the saved one. compare then
 * decides for each item whether to delete stale copies, download it, or promote a finished
 * download; each updateConfig coroutine writes to a temporary path, records downloadVer and saves
 * the manifest. CheckUpdateResult holds promotion back until every member of a group is
 * downloaded, and TryReloadConfig and ReloadFile move the file into place and reload it. Per item,
 * version is the wanted version, downloadVer the copy in the temporary path and localVer the copy
 * in use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ConfigUpdateManager : MonoBehaviour {
    /// <summary>
    /// Passed as the tag to saveVersion once compare has run, so the applied manifest version is
    /// stored in player storage under an encoded key.
    /// </summary>
    private const string KEY_CONFIG_VERSION = "_c_v_k_";
    private const string KEY_VERSION = "_key_v_";
    /// <summary>
    /// Static and mutated by Initialize, which appends the app id and a slash; the manifest URL is
    /// this root plus defaultFileName plus ".xml".
    /// </summary>
    private static string UPDATE_FIEL_URL_ROOT = "https://config.example/u3d/";
    public static ConfigUpdateManager instance;
    public string defaultFileName = "updateConfig";
    /// <summary>
    /// Items from the bundled default manifest, keyed by fileName; compare uses them to tell
    /// whether a downloaded copy is redundant.
    /// </summary>
    private Dictionary<string, UpdateItem> mDefaultItemsMap = new Dictionary<string, UpdateItem>();
    /// <summary>
    /// Every item of the merged manifest keyed by its id, rebuilt in loadNewConfig;
    /// CheckUpdateResult resolves group member ids through it.
    /// </summary>
    private Dictionary<int, UpdateItem> mUpdateItems = new Dictionary<int, UpdateItem>();
    /// <summary>
    /// Groups keyed by groupId; all listed item ids must be downloaded before any of them is
    /// promoted.
    /// </summary>
    private Dictionary<int, UpdeteGroup> mGroups = new Dictionary<int, UpdeteGroup>();
    private Dictionary<string, UpdateItem> items;
    /// <summary>
    /// The manifest saved on the device; item state changes are written back to it under
    /// defaultFileName.
    /// </summary>
    private UpdateInfo mLastUpdateInfo;
    private int curVer = 0;
    private int newVer = 0;

    void Awake() {
        // Single instance reached through the static field; it survives scene loads so its
        // download coroutines keep running.
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start() {

    }

    public void Initialize() {
        // The server version read below is appended to the file name, so a required version of 5
        // means the manifest "updateConfig5" is both loaded locally and requested online.
        UPDATE_FIEL_URL_ROOT += GameDataManager.getVali(G_DataType.GAME_APP_ID) + "/";
        Debug.Log("ConfigUpdateManager Initialize");
        newVer = GameDataManager.getVali(G_DataType.CONFIG_VERSION);
        defaultFileName += newVer;
        StartCoroutine(Execute());
    }

    IEnumerator Execute() {
        // Loads the device copy of the manifest (final argument false); if none is found,
        // mLastUpdateInfo stays null and curVer becomes 0.
        bool _isNewVerResDirty = FileUtil.loadConfig<UpdateInfo>(defaultFileName, ref mLastUpdateInfo, null, false);
        Debug.Log(defaultFileName + " new config load result: _isNewVerResDirty_" + _isNewVerResDirty);
        try {
            PrintStepTime(1);
            if (mLastUpdateInfo != null) {
                curVer = mLastUpdateInfo.version;
            }
            else {
                curVer = 0;
            }

            // Must run before loadNewConfig, since compare relies on mDefaultItemsMap being
            // filled.
            loadDefaultConfig();

            PrintStepTime(2);
            // Short-circuit evaluation means checkLocalFileIsNew, and its side effect of zeroing
            // item versions, only runs when a version above zero is required.
            if (newVer > 0 && !checkLocalFileIsNew()) {
                PrintStepTime(3);
                StartCoroutine(loadNewConfig());
                PrintStepTime(4);
            }
        }
        catch (Exception e) {
            Log.e(e);
        }

        yield return 1;
    }

    void PrintStepTime(int step) {
        Debug.Log("step " + step + "__" + Time.realtimeSinceStartup);
    }

    /// <summary>
    /// 判断文件是否最新
    /// </summary>
    /// <returns></returns>
    private bool checkLocalFileIsNew() {
        // Only when the saved manifest is at least the required version, this zeroes localVer and
        // downloadVer for every item whose localVer differs from version or whose final file is
        // missing, which makes compare download those items again.
        bool isNew = false;
        if (mLastUpdateInfo != null && mLastUpdateInfo.items != null && mLastUpdateInfo.items.Count > 0) {
            if (curVer >= newVer) {
                int itemNum = mLastUpdateInfo.items.Count;
                for (int i = 0; i < itemNum; i++) {
                    UpdateItem item = mLastUpdateInfo.items[i];
                    string filePath = PathConfig.getFilePath(item.type, item.fileName, true);
                    if (item.version != item.localVer || !File.Exists(filePath)) {
                        item.downloadVer = item.localVer = 0;
                        isNew = false;
                    }
                }
            }
        }
        return isNew;
    }

    IEnumerator loadNewConfig() {
        PrintStepTime(5);
        bool willUpdate = false;
        // When the saved manifest has items and its version equals the required one, the online
        // fetch is skipped and the saved item list is processed as it stands.
        bool isUpdated = mLastUpdateInfo != null && mLastUpdateInfo.items != null && mLastUpdateInfo.items.Count > 0 && curVer == newVer;

        if (!isUpdated) {
            UpdateInfo newConfig = new UpdateInfo();
            WWW www = new WWW(UPDATE_FIEL_URL_ROOT + defaultFileName + ".xml");
            yield return www;
            PrintStepTime(7);
            Debug.Log(www.error + "__" + www.text);
            if (string.IsNullOrEmpty(www.error)) {
                PrintStepTime(10);
                // Parses the downloaded XML text into newConfig.
                LTool.OpenSerializedInfoByContent<UpdateInfo>(www.text, ref newConfig);
                PrintStepTime(11);
                if (newConfig != null && newConfig.items != null && newConfig.items.Count > 0) {
                    // Version is copied from the online manifest only when no saved manifest
                    // exists; an existing one keeps its own version field.
                    if (mLastUpdateInfo == null) {
                        mLastUpdateInfo = new UpdateInfo();
                        mLastUpdateInfo.version = 0;
                        mLastUpdateInfo.version = newConfig.version;
                    }

                    // Groups are always replaced by the online definition, while items are merged
                    // below.
                    mLastUpdateInfo.groups = newConfig.groups;
                    Dictionary<string, UpdateItem> localDic = new Dictionary<string, UpdateItem>();
                    Dictionary<string, UpdateItem> onlineDic = new Dictionary<string, UpdateItem>();
                    if (mLastUpdateInfo.items != null) {
                        int localNum = mLastUpdateInfo.items.Count;
                        for (int localIndex = 0; localIndex < localNum; localIndex++) {
                            UpdateItem item = mLastUpdateInfo.items[localIndex];
                            // Dictionary.Add throws on a repeated fileName, so both the saved and
                            // the online manifest must list each file once.
                            localDic.Add(item.fileName, item);
                        }
                    }
                    else {
                        mLastUpdateInfo.items = new List<UpdateItem>();
                    }

                    int onlineNum = newConfig.items.Count;
                    for (int onlineIndex = 0; onlineIndex < onlineNum; onlineIndex++) {
                        UpdateItem item = newConfig.items[onlineIndex];
                        onlineDic.Add(item.fileName, item);
                    }

                    IEnumerator<string> enumerator = onlineDic.Keys.GetEnumerator();
                    if (enumerator != null) {
                        while (enumerator.MoveNext()) {
                            string fileName = enumerator.Current;

                            UpdateItem onlineItem = onlineDic[fileName];
                            if (localDic.ContainsKey(fileName)) {
                                UpdateItem localItem = localDic[fileName];
                                // Only the wanted version is taken from the online item; localVer
                                // and downloadVer are kept, so a change shows up as a mismatch.
                                // Example: saved version 3 with localVer 3 and online version 4
                                // gives version 4 and localVer 3, and compare downloads it.
                                localItem.version = onlineItem.version;
                            }
                            else {
                                // A file new to the device starts at localVer 0 so compare treats
                                // it as not yet applied.
                                onlineItem.localVer = 0;
                                mLastUpdateInfo.items.Add(onlineItem);
                            }
                        }
                    }
                }
                willUpdate = false;
            }
            else {
                Debug.LogError("check update list error == " + www.error + "__" + UPDATE_FIEL_URL_ROOT + defaultFileName + ".xml");
                // Despite its name, true here means the fetch failed and the processing block
                // below is skipped, leaving no downloads started.
                willUpdate = true;
            }
        }

        if (!willUpdate && mLastUpdateInfo != null && mLastUpdateInfo.items != null && mLastUpdateInfo.items.Count > 0) {
            int itemNum = mLastUpdateInfo.items.Count;
            mUpdateItems.Clear();
            for (int i = 0; i < itemNum; i++) {
                UpdateItem item = mLastUpdateInfo.items[i];
                // Init is called on each item before it is indexed by id; a repeated id makes Add
                // throw.
                item.Init();
                mUpdateItems.Add(item.id, item);
            }

            if (mLastUpdateInfo.groups != null && mLastUpdateInfo.groups.Count > 0) {
                itemNum = mLastUpdateInfo.groups.Count;
                for (int i = 0; i < itemNum; i++) {
                    UpdeteGroup group = mLastUpdateInfo.groups[i];
                    if (!mGroups.ContainsKey(group.groupId)) {
                        mGroups.Add(group.groupId, null);
                    }

                    // Entries are overwritten by groupId, so groups still in mGroups but absent
                    // from the new list are kept.
                    mGroups[group.groupId] = group;
                }
            }

            PrintStepTime(8);
            compare();
            PrintStepTime(9);
        }

        PrintStepTime(6);
    }

    private void loadDefaultConfig() {
        UpdateInfo defaultUpdateInfo = new UpdateInfo();
        // Same file name as the saved manifest, with final argument true, giving the default item
        // versions for this build.
        FileUtil.loadConfig<UpdateInfo>(defaultFileName, ref defaultUpdateInfo, null, true);
        Debug.Log("on new old load result: " + defaultUpdateInfo.version);
        if (defaultUpdateInfo != null && defaultUpdateInfo.items != null && defaultUpdateInfo.items.Count > 0) {
            int itemNum = defaultUpdateInfo.items.Count;
            for (int i = 0; i < itemNum; i++) {
                UpdateItem item = defaultUpdateInfo.items[i];
                // Add throws on a repeated fileName or if this runs twice without clearing the
                // map.
                mDefaultItemsMap.Add(item.fileName, item);
            }
        }
    }

    private void compare() {
        try {
            if (mLastUpdateInfo != null && mLastUpdateInfo.items != null && mLastUpdateInfo.items.Count > 0) {
                int itemNum = mLastUpdateInfo.items.Count;
                for (int i = 0; i < itemNum; i++) {
                    UpdateItem item = mLastUpdateInfo.items[i];
                    Debug.LogError(item.version + "__" + item.localVer + "__" + item.fileName);
                    // If the bundled default already has the wanted version, downloaded copies are
                    // unnecessary and both the temporary and final files are deleted.
                    if (mDefaultItemsMap.ContainsKey(item.fileName)) {
                        UpdateItem defato = mDefaultItemsMap[item.fileName];
                        if (defato != null) {
                            if (defato.version == item.version) {
                                deleteFile(item);
                                continue;
                            }
                        }
                    }
                    else {
                        // Items unknown to the default manifest with a negative localVer are
                        // deleted instead of updated.
                        if (item.localVer < 0) {
                            deleteFile(item);
                            continue;
                        }
                    }

                    if (item.version != item.localVer) {
                        // A file already in the temporary path at the wanted version only needs
                        // the group check and promotion, not a second download.
                        if (item.downloadVer == item.version) {
                            CheckUpdateResult(item);
                            Debug.Log("config has already download but not copy : " + item.fileName + " __" + item.version + "__" + item.localVer);
                        }
                        else {
                            Debug.Log("update config : " + item.fileName + " __" + item.version + "__" + item.localVer);
                            StartCoroutine(updateConfig(item));
                        }
                    }
                    else {
                        // Applied versions still get downloaded again when the final file has gone
                        // missing; localVer is reset first so the new copy gets promoted.
                        if (!isExternalFileExist(item)) {
                            Debug.Log("file not exist and download it");
                            item.localVer = 0;
                            StartCoroutine(updateConfig(item));
                        }
                    }
                }
            }

            // Runs as soon as the downloads are started, not after they finish.
            saveVersion(newVer, KEY_CONFIG_VERSION);
        }
        catch (Exception e) {
            Debug.Log("error:" + e.StackTrace);
        }
    }

    private void deleteFile(UpdateItem item) {
        // Removes the temporary copy first, then the final copy on the external path.
        string filePath = getUpdateFileRootPath(item.type, item.fileName, true, true);
        if (File.Exists(filePath)) {
            File.Delete(filePath);
            Debug.Log("delete update temp config file " + item.fileName);
        }
        filePath = getUpdateFileRootPath(item.type, item.fileName, true, false);
        if (File.Exists(filePath)) {
            File.Delete(filePath);
            Debug.Log("delete update config file " + item.fileName);
        }
    }

    private bool isExternalFileExist(UpdateItem item) {
        if (item == null) {
            return false;
        }
        string filePath = "";
        // Both branches build the same final path; any other type leaves the path empty and the
        // method returns false.
        switch (item.type) {
            case ConfigType.PARTICLE:
                filePath = getUpdateFileRootPath(item.type, item.fileName, true);
                break;
            case ConfigType.IMG:
            case ConfigType.CONFIG:
            case ConfigType.ASSETBUNDLE:
                filePath = getUpdateFileRootPath(item.type, item.fileName, true);
                break;

        }
        return File.Exists(filePath);
    }

    IEnumerator updateConfig(UpdateItem item) {
        Debug.Log("更新配置==" + item.fileName);
        WWW www = new WWW(item.url);
        yield return www;
        if (www != null && string.IsNullOrEmpty(www.error) && www.text != null) {
            try {
                string filePath = "";
                string dirPath = PathConfig.getDirPath(item.type);

                // The type's directory is ensured and any old copies deleted before the new bytes
                // are written to the temporary path.
                FileUtil.makesureFileExist(dirPath, true);
                deleteFile(item);
                switch (item.type) {
                    case ConfigType.PARTICLE:
                    try {
                        filePath = getUpdateFileRootPath(item.type, item.fileName, true, true);
                        FileUtil.makesureFileExist(filePath, false);
                        // Particle downloads are decoded as an image and stored re-encoded as PNG;
                        // write errors in this branch are logged and the method continues.
                        Texture2D texture = www.texture;
                        byte[] bytes = texture.EncodeToPNG();
                        File.WriteAllBytes(filePath, bytes);
                    }
                    catch (Exception e) {
                        Debug.Log("download img erro : " + e.Message);
                    }

                    break;
                    case ConfigType.IMG:
                    case ConfigType.CONFIG:
                    filePath = getUpdateFileRootPath(item.type, item.fileName, true, true);
                    FileUtil.makesureFileExist(filePath, false);
                    FileUtil.writeToFile(www.bytes, filePath);
                    break;
                    case ConfigType.ASSETBUNDLE:
                    try {
                        filePath = getUpdateFileRootPath(item.type, item.fileName, true, true);
                        FileUtil.makesureFileExist(filePath, false);
                        byte[] bytes = www.bytes;
                        File.WriteAllBytes(filePath, bytes);
                    }
                    catch (Exception e) {
                        Debug.Log("download assetbounds erro : " + e.Message);
                    }

                    break;
                }

                // Marks the temporary copy as complete and saves the manifest before promotion, so
                // compare can later see it was downloaded but not yet applied.
                item.downloadVer = item.version;
                FileUtil.writeConfigToFile<UpdateInfo>(defaultFileName, mLastUpdateInfo, true);
                CheckUpdateResult(item);
            }
            catch (Exception e) {
                Debug.Log("UPDATE ERROR : " + e.StackTrace + "__" + item.url);
            }
        }
        else {
            Debug.Log("download error " + www.error + "___" + item.url);
        }
    }

    private void CheckUpdateResult(UpdateItem item) {
        // Scans every group: the item counts as grouped only if the scan reaches it before meeting
        // an unfinished member, and a group is complete only when every member has downloadVer
        // equal to version. Example: in a group listing items 1 and 2, finishing item 1 breaks at
        // item 2, so nothing is promoted; once item 2 finishes both are reloaded.
        var tempKeysEnumerator = mGroups.Keys.GetEnumerator();
        UpdeteGroup tempGroup;
        UpdateItem tempItem;
        List<int> tempDeleteKeys = new List<int>();
        bool waitForUpdate = false;
        int tempTotalViewCount = 0;
        while (tempKeysEnumerator.MoveNext()) {
            tempGroup = mGroups[tempKeysEnumerator.Current];
            if (tempGroup != null && tempGroup.groupIds != null) {
                tempTotalViewCount = tempGroup.groupIds.Count;
                int i;
                for (i = 0; i < tempTotalViewCount; i++) {
                    // Throws if a group lists an id missing from mUpdateItems.
                    tempItem = mUpdateItems[tempGroup.groupIds[i]];
                    if (tempItem.id == item.id) {
                        waitForUpdate = true;
                    }

                    if (tempItem.downloadVer == tempItem.version) {
                        Debug.Log("该文件已经更新 -- " + tempItem.fileName);
                    }
                    else {
                        Debug.LogError("有关联文件没有下载完成 -- " + tempItem.fileName);
                        break;
                    }
                }

                if (i >= tempTotalViewCount) {
                    tempDeleteKeys.Add(tempKeysEnumerator.Current);
                }
            }
        }

        tempTotalViewCount = tempDeleteKeys.Count;
        for (int key = 0; key < tempTotalViewCount; key++) {
            tempGroup = mGroups[tempDeleteKeys[key]];
            int tempViewCount = tempGroup.groupIds.Count;
            for (int i = 0; i < tempViewCount; i++) {
                tempItem = mUpdateItems[tempGroup.groupIds[i]];
                // All members of complete groups are passed on, and TryReloadConfig skips those
                // already applied, so repeating this is harmless.
                TryReloadConfig(tempItem);
            }
        }

        // Items not held back by a group are promoted on their own right away.
        if (!waitForUpdate) {
            TryReloadConfig(item);
        }
    }

    private void TryReloadConfig(UpdateItem item) {
        // Promotes only a file that is downloaded at the wanted version but not yet applied;
        // localVer is set and saved before the file is moved.
        if (item.version != item.localVer && item.version == item.downloadVer) {
            item.localVer = item.version;
            FileUtil.writeConfigToFile<UpdateInfo>(defaultFileName, mLastUpdateInfo, true);
            Debug.Log("文件更新完成--" + item.fileName);
            ReloadFile(item);
        }
    }

    private void ReloadFile(UpdateItem item) {
        try {
            string filePath = PathConfig.getTmpFilePath(item.type, item.fileName);
            string filePath1 = PathConfig.getFilePath(item.type, item.fileName, true);
            // Moves the temporary file over the final external path, then asks FileUtil to reload
            // the config by its file name; failures are only logged.
            FileUtil.MoveFile(filePath, filePath1);
            FileUtil.ReloadConfig(item.fileName);
        }
        catch (Exception) {
            Log.e(item.fileName + "  ReloadFile Error : ");
        }
    }

    private void saveVersion(int version, string tag) {
        // Both the key and the value are passed through MD5Code.Encode before saving.
        PlayerUtils.Save(MD5Code.Encode(KEY_VERSION + tag), MD5Code.Encode("" + version));
    }

    private int getCurVersion(string tag) {
        int curVersion = 0;
        // Reads the encoded value back, falling back to an encoded "0"; if decoding does not give
        // an integer, TryParse leaves 0.
        int.TryParse(MD5Code.Decode(PlayerUtils.GetString(MD5Code.Encode(KEY_VERSION + tag), MD5Code.Encode("0"))), out curVersion);
        return curVersion;
    }

    public string getUpdateFileRootPath(ConfigType type, string fileName, bool external, bool isTmp = false) {
        // With isTmp set, the external flag is ignored and the temporary path is returned.
        if (isTmp) {
            return PathConfig.getTmpFilePath(type, fileName);
        }
        else {
            return PathConfig.getFilePath(type, fileName, external);
        }
    }

    public static void CreateDefaultConfig() {
        // Writes a sample manifest named "updateConfigV": version 1, group 1 holding item id 1,
        // group 2 holding ids 1 and 2, and two default items.
        UpdateInfo _data = new UpdateInfo();
        _data.version = 1;
        _data.groups = new List<UpdeteGroup>();
        UpdeteGroup _temp_group_data = new UpdeteGroup();
        _temp_group_data.groupId = 1;
        _temp_group_data.groupIds.Add(1);
        _data.groups.Add(_temp_group_data);
        _temp_group_data = new UpdeteGroup();
        _temp_group_data.groupId = 2;
        _temp_group_data.groupIds.Add(1);
        _temp_group_data.groupIds.Add(2);
        _data.groups.Add(_temp_group_data);
        _data.items = new List<UpdateItem>();
        _data.items.Add(new UpdateItem());
        _data.items.Add(new UpdateItem());
        FileUtil.writeConfigToFile<UpdateInfo>("updateConfigV", _data, false);
    }

    [ContextMenu("清除更新配置")]
    public void ClearUpdate() {
        // Menu action in the component's context menu; recursively deletes the whole persistent
        // data folder, not only downloaded files.
        Directory.Delete(Application.persistentDataPath, true);
    }

}
