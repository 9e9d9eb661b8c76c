/*
 * Forwards a button press to LTUIInterface.instance.mInf.overCg().
 */
using UnityEngine;

public class SkipCGUI : MonoBehaviour
{
    public void SkipCG()
    {
        LTUIInterface.instance.mInf.overCg();
    }
}
