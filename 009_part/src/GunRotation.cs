/*
 * Spins the object every frame about the world-space forward axis captured when it is enabled.
 */
using UnityEngine;

public class GunRotation : MonoBehaviour {
    public float rotateSpeed;
    public float x = 0;
    public float y = 0;
    public float z = 0;
    public bool isWorld = true;
    Vector3 axis = new Vector3();
    Transform self;
    void OnEnable()
    {
        axis = transform.forward;
        self = transform;
    }
    // Update is called once per frame
    void Update () {
        // Turns rotateSpeed degrees per frame, so the speed depends on frame rate.
        self.Rotate(axis,rotateSpeed, Space.World);
    }
}
