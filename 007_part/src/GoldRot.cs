/*
 * Spins the object about its local up axis at 2 × Speed degrees per second, pausing Update while
 * offscreen.
 */
using UnityEngine;
public class GoldRot : MonoBehaviour {

    public int Speed = 200;

    private Transform Self;
    void Start()
    {
        Self = transform;
    }

    void Update()
    {
        Self.Rotate(Vector3.up*Time.deltaTime * Speed*2f,Space.Self);
    }

    void OnBecameVisible () {
        enabled = true;
    }
    void OnBecameInvisible () {
        enabled = false;
    }

}
