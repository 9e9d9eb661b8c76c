using UnityEngine;

// The "Control" object of the opening CG: skipping (UIInterface.overCg sends OverCG) ends the CG.
public class CGControl : MonoBehaviour
{
    void OverCG()
    {
        GetComponent<UI_CGStart>().CGEnd();
    }
}
