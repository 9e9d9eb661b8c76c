using UnityEngine;

/// <summary>
/// OnStart destroys the GameObject when IsOnceDestroy is set; otherwise it sets the flag so the
/// next call destroys it.
/// </summary>
public class OnceDestroy : MonoBehaviour {
    public bool IsOnceDestroy = true;

    /// <summary>
    /// start函数
    /// </summary>
    void OnStart() {
        if (IsOnceDestroy) {
            Destroy(gameObject);
        } else {
            IsOnceDestroy = true;
        }
    }



}
