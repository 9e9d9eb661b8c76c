/*
 * Loads, reloads and writes configs stored as XmlSerializer XML. A copy in the persistent config
 * folder is preferred over the built-in Resources/config asset. loadConfig remembers one update
 * callback per config name, and ReloadConfig calls it again by name after a file has been
 * replaced. Writes first make sure the parent folder exists through makesureFileExist.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class FileUtil
{
    /// <summary>
    /// 已加载的各个配置的回调，ConfigUpdateManager替换某个文件时再次调用
    /// </summary>
    static Dictionary<string, CallBack_Void_S> onUpdated = new Dictionary<string, CallBack_Void_S>();

    /// <summary>
    /// 有下载的副本（外部）时从它读取配置，否则从Resources/config读取；
    /// isDefault只读取游戏自带的那份（Resources/config），ConfigUpdateManager比较版本时就这样读
    /// </summary>
    public static bool loadConfig<T>(string cfgName, ref T cfg, CallBack_Void_S onUpdate, bool isDefault = false)
    {
        if (onUpdate != null)
        {
            // A later registration for the same name replaces the earlier callback; a null
            // onUpdate keeps whatever was registered before.
            onUpdated[cfgName] = onUpdate;
        }
        string text = null;
        string path = PathConfig.getFilePath(ConfigType.CONFIG, cfgName, true);
        // The external copy is read only when it exists and isDefault is false; otherwise the
        // Resources asset is read, and if that is absent too, text stays null, so deserialization
        // returns false and cfg is left unchanged.
        if (!isDefault && File.Exists(path))
        {
            text = File.ReadAllText(path);
        }
        else
        {
            TextAsset asset = Resources.Load("config/" + cfgName, typeof(TextAsset)) as TextAsset;
            if (asset != null)
            {
                text = asset.text;
            }
        }
        return LTool.OpenSerializedInfoByContent<T>(text, ref cfg);
    }

    public static bool HasCfg(string cfgName)
    {
        // True if either the external file or the built-in asset exists.
        return File.Exists(PathConfig.getFilePath(ConfigType.CONFIG, cfgName, true))
            || Resources.Load("config/" + cfgName, typeof(TextAsset)) != null;
    }

    public static void ReloadConfig(string cfgName)
    {
        CallBack_Void_S callback;
        // Does nothing for names that were never loaded with a callback.
        if (onUpdated.TryGetValue(cfgName, out callback))
        {
            callback(cfgName);
        }
    }

    public static void writeConfigToFile<T>(string cfgName, T cfg, bool external = true)
    {
        string path = PathConfig.getFilePath(ConfigType.CONFIG, cfgName, external);
        // The external path is used as given, while the in-project Resources/config path gets the
        // .xml extension appended.
        if (!external)
        {
            path += ".xml";
        }
        makesureFileExist(path, false);
        using (StreamWriter writer = new StreamWriter(path))
        {
            new XmlSerializer(typeof(T)).Serialize(writer, cfg);
        }
    }

    public static void writeToFile(byte[] bytes, string filePath)
    {
        makesureFileExist(filePath, false);
        File.WriteAllBytes(filePath, bytes);
    }

    public static void makesureFileExist(string path, bool isDir)
    {
        string dir = isDir ? path : Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
    }

    public static void MoveFile(string from, string to)
    {
        makesureFileExist(to, false);
        // File.Move throws when the target exists, so an old target is deleted first.
        if (File.Exists(to))
        {
            File.Delete(to);
        }
        File.Move(from, to);
    }
}
