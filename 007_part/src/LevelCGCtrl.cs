/*
 * Base cutscene controller: Play activates the listed objects and stores the end callback, and
 * Update waits for mainAnim's End-tagged state to finish a full pass before calling it.
 */
using UnityEngine;

public class LevelCGCtrl : MonoBehaviour
{
    public delegate void OnLevelCGEnd();

    public GameObject[] objects;
    public Animator mainAnim;
    public OnLevelCGEnd OnCGEnd;

    public void Play(OnLevelCGEnd callBack=null)
    {
        if(objects!=null)
        {
            foreach(GameObject g in objects)
            {
	            if (g != null)g.SetActive(true);
            }
        }
        this.OnCGEnd = callBack;
    }

    public void Update()
    {
        if (mainAnim.GetCurrentAnimatorStateInfo(0).IsTag("End"))
        {
            if (mainAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
            {
                if (OnCGEnd != null) OnCGEnd();
                // Disabling the component stops Update, so the callback fires only once.
                enabled = false;
            }
        }
    }
}
