/// <summary>
/// 剧情配置
/// </summary>
[System.Serializable]
public class StoryConfig
{
    public string RoleName = "";
}
