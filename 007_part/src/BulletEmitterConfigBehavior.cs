/*
 * Holds a BulletEmitterConfig that is handed to it through SetData.
 */
using UnityEngine;



/// <summary>
/// 发射器配置文件
/// </summary>
public class BulletEmitterConfigBehavior : MonoBehaviour
{
    private BulletEmitterConfig emitterConfig;

    public void SetData(BulletEmitterConfig emitterConfig)
    {
        this.emitterConfig = emitterConfig;
    }
}
