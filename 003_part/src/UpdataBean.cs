/*
 * Data shapes for the update list: UpdateInfo holds a version, items and groups, and each
 * UpdateItem tracks its target, downloaded and installed versions.
 */
using System;
using System.Collections.Generic;

public class UpdateItem {
    public string fileName = "fileName";
    public int id = 0;
    public string url = "url";
    public int version = 1;
    public int localVer = 0;
    public int downloadVer = 0;
    public ConfigType type = ConfigType.IMG;
    public void Init() {
    }

}

[Serializable]
public class UpdeteGroup {
    public int groupId = 0;
    /// <summary>
    /// Member item ids, not group ids.
    /// </summary>
    public List<int> groupIds = new List<int>();
}

[Serializable]
public class UpdateInfo {
    public string url;
    public int version;
    public List<UpdateItem> items;
    public List<UpdeteGroup> groups;
}
