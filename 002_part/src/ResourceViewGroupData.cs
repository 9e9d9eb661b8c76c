/*
 * Holds a group of slash-normalized paths with one default path, and derives file-name,
 * extension-free and project-relative forms from that default. AddPath makes the first added path
 * the default when none is set, and Clear resets both. When the default is empty, DefaultPath
 * falls back to the first non-empty stored path, and every derived property reads through it.
 * Instances sort by the default's file name without extension.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class ResourceViewGroupData : IComparable
{
    #region pulbic
    #region 修改
    public void AddPath(string path)
    {
        path = path.Replace("\\", "/");
        // This is a substring match, not equality: with "Assets/UI/a.png" stored, adding
        // "UI/a.png" is rejected.
        if (HasPath(path))
        {
            UnityEngine.Debug.LogError("已存在：" + path);
            return;
        }
        //当前为空，则设置为默认
        if (defaultPath == "")
        {
            defaultPath = path;
        }
        paths.Add(path);
    }

    private bool HasPath(string path)
    {
        for (int i = 0; i < paths.Count; ++i)
        {
            if (paths[i].IndexOf(path) != -1)
            {
                return true;
            }
        }
        return false;
    }

    public void Clear()
    {
        paths.Clear();
        defaultPath = "";
    }

    public string GetPath(int index)
    {
        if (index >= paths.Count) return "";
        return paths[index];
    }

    public void RemoveAt(int index)
    {
        // The default path is left unchanged, so a removed default still backs DefaultPath.
        if (index < paths.Count)
        {
            paths.RemoveAt(index);
        }
    }
    #endregion
    #endregion

    #region 属性定义
    public int Count
    {
        get { return paths.Count; }
    }

    public string DefaultPath
    {
        get
        {
            if ((defaultPath.Length == 0) && (paths.Count > 0))
            {
                for (int i = 0; i < paths.Count; ++i)
                {
                    if (paths[i] != null && paths[i].Length > 0)
                    {
                        return paths[i];
                    }
                }
            }
            return defaultPath;
        }
        set
        {
            defaultPath = value;
        }
    }
    //路径带项目全名
    public string PathWithoutExtend
    {
        get
        {
            return Path.GetDirectoryName(DefaultPath) + "/" + FileNameWithoutExtend;
        }
    }

    public string ProjectPath
    {
        get
        {
            // Keeps the text from "Assets" onward, so "D:/Proj/Assets/a.png" gives "Assets/a.png".
            // A path without "Assets" passes -1 to Substring, which throws.
            return DefaultPath.Substring(DefaultPath.IndexOf("Assets"));
        }
    }

    public string FileName
    {
        get
        {
            return Path.GetFileName(DefaultPath);
        }
    }

    public string FileNameWithoutExtend
    {
        get
        {
            // "icon.png" gives "icon". A name with no dot passes -1 to Substring, which throws.
            return FileName.Substring(0, FileName.LastIndexOf('.'));
        }
    }


    #endregion

    #region 其他实现
    public int CompareTo(object other)
    {
        // Any other type gives null here, which throws.
        return FileNameWithoutExtend.CompareTo((other as ResourceViewGroupData).FileNameWithoutExtend);
    }
    #endregion

    #region private
    List<string> paths = new List<string>();

    private string defaultPath = "";
    #endregion

    public int selectIndexInEditor = 0;
}
