/*
 * Serializable set of camera follow parameters (distance, heights, angles, far clip and field of
 * view) that is either built from values or copied field by field from another instance; the value
 * constructor leaves info at its default, while copying also takes info.
 */
using UnityEngine;

[System.Serializable]
public class CameraAttribute{
    
    /// <summary>
    /// Its farclip default of 300 differs from the field initializer of 150, so the construction
    /// path decides the far clip.
    /// </summary>
    public CameraAttribute(float distance, float height, float lookAtHeight, float shiftAngle = 0, float spinAngle = 0, float farclip = 300, float fov = 50, float lookAtDistance = 0)
    {
        this.distance = distance;
        this.height = height;
        this.lookAtHeight = lookAtHeight;
        this.shiftAngle = shiftAngle;
        this.spinAngle = spinAngle;
        this.farclip = farclip;
        this.fov = fov;
        this.lookAtDistance = lookAtDistance;
    }

    public CameraAttribute(CameraAttribute attri)
    {
        Copy(attri);
    }

    /// <summary>
    /// Every field is a value type or an immutable string, so the copy shares nothing mutable with
    /// the source.
    /// </summary>
    public void Copy(CameraAttribute attri)
    {
        info = attri.info;
        distance = attri.distance;
        height = attri.height;
        lookAtHeight = attri.lookAtHeight;
        shiftAngle = attri.shiftAngle;
        spinAngle = attri.spinAngle;
        farclip = attri.farclip;
        fov = attri.fov;
        lookAtDistance = attri.lookAtDistance;

    }

    public string info="配置名称";  // 配置名称
    public float distance = 10; // 相机与角色的距离
    public float height = 3;    // 相机高度
    public float lookAtHeight = 0; // 视线注视点高度
    public float lookAtDistance = 0; // 视线注视点离角色的距离（可以为负数）
    public float shiftAngle = 0; // 相机视线左右摆动角度
    public float spinAngle = 0; // 相机围绕跟随角色转圈的角度
    public float farclip = 150; // 相机可视距离
    public float fov = 50; // 相机视野

}
