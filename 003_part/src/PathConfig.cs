/*
 * Builds file paths: external ones go under persistentDataPath in a lowercased folder per
 * ConfigType, internal ones under Application.dataPath/Resources/config.
 */
using System.IO;
using UnityEngine;

public class PathConfig
{
    public static string getDirPath(ConfigType type)
    {
        // Example: ConfigType.IMG gives a folder named img under persistentDataPath.
        return Path.Combine(Application.persistentDataPath, type.ToString().ToLower());
    }

    public static string getFilePath(ConfigType type, string fileName, bool external)
    {
        if (external)
        {
            return Path.Combine(getDirPath(type), fileName);
        }
        // For internal paths the type is ignored, so every type resolves to the config folder.
        return Path.Combine(Application.dataPath, "Resources", "config", fileName);
    }

    public static string getTmpFilePath(ConfigType type, string fileName)
    {
        return Path.Combine(getDirPath(type), "tmp", fileName);
    }
}
