/*
 * Tracks health and post-hit invincibility. OnHurt deals damage only when no invincibility time is
 * left, starts the timer, reports to the UI and raises a death event at zero. Update counts the
 * timer down, blinks the renderers while the character is alive, and shows them again when the
 * timer ends.
 */
using UnityEngine;

public class Healthy : MonoBehaviour {

	private float time = 0f;

	public SkinnedMeshRenderer[] renders;

	//==========外部访问

	//是否死亡
	public bool isDie = false;
	//角色当前健康值
	public int HealthyValue
	{
		get{return healthyValue;}
		set{healthyValue = value;}
	}
	private int healthyValue = 3;

	public static Healthy instance = null;

	void Awake () {
		instance = this;
	}

	public void Init () {
		ResetHealth();
	}
	//伤害计算，角色受伤时检测是否处于无敌状态，是则不受伤，否则扣除相应血量
	public bool OnHurt(float damage, float t, CharacterControl characterCtrl = null)
	{
		// A nonzero time means the character is invincible, so hits during that window return
		// false and deal no damage.
		if(time == 0f && HealthyValue > 0)
		{
			time = t;
			HealthyValue -= (int)damage;
			if(LTUIInterface.instance != null)
			{
				LTUIInterface.instance.OnPlayerHurt(HealthyValue);
			}
			if(healthyValue <= 0)
			{
				if(!isDie)
				{
					Debug.Log("死亡!");
					isDie = true;
					GameEventDispatcher.dispatcherEvent(characterCtrl, new CharacterDieEvent());
				}
			}else
			{
				if(characterCtrl != null)
					characterCtrl.OnHurt();
			}
			if(characterCtrl != null && characterCtrl.IsPlayer)
				CameraFollow.Instance.ShakeCamera();
			return true;
		}
		else 
			return false;
	}

	// Update is called once per frame
	void Update () {
		if(time > 0f)
		{
			time -= Time.deltaTime;

			if(healthyValue > 0 && renders != null)
			{
				UpdateRenders(showMod());
			}
			if(time <= 0f)
			{
				time = 0f;
				if(renders != null)
				{
					UpdateRenders(true);
				}
			}
		}
	}

	public void OnResurrection()
	{
		isDie = false;
		if(LTUIInterface.instance != null)
		{
			HealthyValue  = LTUIInterface.instance.GetRoleLevel(GameDataManager.getVali(G_DataType.PLAYER_BLOOD, false));
			UIManager.instance.GetPanel("GameRunPanel").SendMessage("Flush");
		}else
		{
			HealthyValue  = 5;
		}
		// Grants three seconds of invincibility after resurrection, during which Update makes the
		// renderers blink.
		time = 3;
	}

	public void ResetHealth()
	{
		if(LTUIInterface.instance != null)
		{
			HealthyValue  = LTUIInterface.instance.GetRoleLevel(GameDataManager.getVali(G_DataType.PLAYER_BLOOD, false));
		}else
		{
			HealthyValue  = 5;
		}
	}

	public void SetInvincible(float time)
	{
		this.time = time;
	}

	private float ss;
	//选择显示与隐藏效果
	private bool showMod()
	{
		// Example: at 0.15 seconds ss is 0.15, so the renderers show; at 0.35 seconds ss is 0.05,
		// so they hide; one full cycle lasts 0.4 seconds.
		ss = Mathf.PingPong(Time.time,0.2f);
		return ss > 0.1f ? true:false;
	}

	private void UpdateRenders(bool show)
	{
		for (int i = 0; i < renders.Length; i++) {
			if(renders[i] != null)
				renders[i].enabled = show;
		}
	}
}
