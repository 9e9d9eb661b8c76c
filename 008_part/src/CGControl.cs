/*
 * OverCG hands off to the UI_CGStart on this object to end the CG.
 */
using UnityEngine;

/// <summary>
/// 开场CG的"Control"对象：跳过（UIInterface.overCg发送OverCG）时结束CG
/// </summary>
public class CGControl : MonoBehaviour
{
    void OverCG()
    {
        GetComponent<UI_CGStart>().CGEnd();
    }
}
