using UnityEngine;

/// <summary>
/// Holds only a bone transform reference; Start and Update do nothing.
/// </summary>
public class FlyerProp : MonoBehaviour
{
    public Transform flyerBonePos;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
