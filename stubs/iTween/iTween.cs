// Stand-in for iTween: ShakePosition shakes a transform on the frame clock, then puts it back.
using UnityEngine;

public class iTween : MonoBehaviour
{
    static readonly System.Random rng = new System.Random();

    Vector3 origin;
    Vector3 amount;
    float time;
    float elapsed;

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        if (target == null) return;
        iTween shake = target.GetComponent<iTween>();
        if (shake == null) shake = target.AddComponent<iTween>();
        else if (shake.enabled) shake.transform.position = shake.origin;
        shake.origin = target.transform.position;
        shake.amount = amount;
        shake.time = time;
        shake.elapsed = 0f;
        shake.enabled = true;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= time)
        {
            transform.position = origin;
            enabled = false;
            return;
        }
        float k = 1f - elapsed / time;
        transform.position = origin + new Vector3(Shake(amount.x * k), Shake(amount.y * k), Shake(amount.z * k));
    }

    static float Shake(float a) { return (float)(rng.NextDouble() * 2.0 - 1.0) * a; }
}
