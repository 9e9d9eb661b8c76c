/*
 * Tracks a hostage's health and shows it as a bar that faces the main camera. OnHurt lowers
 * health, and once health reaches zero or below it sets the game state to Die. Update eases the
 * bar's width toward the latest value each frame. A resurrection event restores full health at
 * once, with no easing.
 */
using UnityEngine;

public class HostageControl : MonoBehaviour {

	//所需血量
	public float health=5;

    public Transform hpBar;

	//保存血量
	float curValue,targetValue,maxValue;
	//保存缩放的全局变量
	Vector3 hpScale;
	
	Transform mainCam;

    public void OnEnable()
    {
        hpScale = hpBar.localScale;
        maxValue = health;
        targetValue = health;
        curValue = health;
        mainCam = Camera.main.transform;

        GameEventDispatcher.addListener("CHARACTER_RESURRECTION_EVT", OnResurrection);
    }

    public void OnDisable()
    {
        GameEventDispatcher.removeListener("CHARACTER_RESURRECTION_EVT", OnResurrection);
    }
	
	public void OnHurt(float damage)
    {
        if(health > 0)
        {
            health -= damage;
            if(health<=0)
            {
                targetValue = 0;
                Master.GameState = GameState.Die;
            }
            else
            {
                targetValue = health;
            }
        }
    }
    public void Update()
    {
        curValue = Mathf.Lerp(curValue, targetValue, Time.deltaTime * 5);

        // Scales only x, by curValue/maxValue of the width captured in OnEnable; for example
        // maxValue 5 and curValue 2 give 40% width.
        hpBar.localScale = new Vector3(hpScale.x * curValue / (float)maxValue, hpScale.y, hpScale.z);

        hpBar.LookAt(mainCam);
    }

    public void OnResurrection(System.Object obj, GameEvent gameEvent)
    {
        health = maxValue;
        curValue = health;
        targetValue = health;
    }
}
