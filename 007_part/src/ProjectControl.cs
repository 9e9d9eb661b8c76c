/*
 * Singleton set in Start that survives scene loads and installs a TestUIInterface into
 * LTUIInterface.
 */
using UnityEngine;

public class ProjectControl : MonoBehaviour {

    public bool IsWeaponShow = false;
    public static ProjectControl instance;
	// Use this for initialization
	void Start ()
	{
	    instance = this;
	    DontDestroyOnLoad(gameObject);
        LTUIInterface.instance.SetUIInterface(new TestUIInterface()); 
    }
	

}
