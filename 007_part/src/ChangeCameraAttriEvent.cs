/// <summary>
/// 修改摄像机属性：按配置id或直接给出属性
/// </summary>
public class ChangeCameraAttriEvent : GameEvent
{
    /// <summary>
    /// Shared by the base constructor and by CameraFollow's listener registration, so the two names
    /// match.
    /// </summary>
    public const string Name = "CHANGE_CAMERA_ATTRI_EVT";

    /// <summary>
    /// -1 means no config id; the attribute constructor leaves it at -1.
    /// </summary>
    public int attriId = -1;
    public CameraAttribute attri;

    public ChangeCameraAttriEvent(int attriId) : base(Name)
    {
        this.attriId = attriId;
    }

    public ChangeCameraAttriEvent(CameraAttribute attri) : base(Name)
    {
        this.attri = attri;
    }
}
