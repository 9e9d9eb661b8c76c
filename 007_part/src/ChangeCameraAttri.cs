/*
 * A trigger that, when a Player-tagged collider enters, dispatches a ChangeCameraAttriEvent. The
 * type field decides whether the event is built from a config table id or from an inline
 * CameraAttribute, and entries are ignored once a level-mode run is complete.
 */
using UnityEngine;

//修改摄像机属性触发器
public class ChangeCameraAttri : MonoBehaviour
{
    public enum ChangeCameraAttriType
    {
        配置表ID, 
        修改数值
    }
    public ChangeCameraAttriType type;
    public int AttriId;
    public CameraAttribute attri;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (GameControl.Instance != null && GameControl.Instance.isLevelMode && LevelModelManager.Instance != null && LevelModelManager.Instance.isComplete)
            {
                return;
            }

            if (type == ChangeCameraAttriType.配置表ID)
                GameEventDispatcher.dispatcherEvent(this, new ChangeCameraAttriEvent(AttriId));
            else
                GameEventDispatcher.dispatcherEvent(this, new ChangeCameraAttriEvent(attri));
        }
    }
}
