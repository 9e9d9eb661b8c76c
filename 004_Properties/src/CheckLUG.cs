using UnityEngine;

// Added by AldeniaSDK.initSDK to its object once; callers only ask whether it is there.
public class CheckLUG : MonoBehaviour
{
    public static CheckLUG instance;

    void Awake()
    {
        instance = this;
    }
}
