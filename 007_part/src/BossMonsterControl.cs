/*
 * Drives a boss monster through a state machine run from Update: it waits hidden until the target
 * comes within showDis, plays a random show animation, idles, chases, attacks, freezes briefly on
 * hits, then dies and is recycled. Init must be called before each use; it resets the model,
 * scales health and, when the MONSTER_AI value is -2, picks a drop through MakeDropInfo and
 * AdjustModelDrop. Most transitions go through EnterState, which runs entry actions before storing
 * the new state, and Animator progress decides when the show, hurt and death phases end.
 * MonsterDropManager.rmbNumInScene counts item 1502 waiting on monsters: MakeDropInfo adds to it
 * and RecycleAsset takes it back.
 */
using System;
using System.Collections;
using UnityEngine;

public class BossMonsterControl : MonoBehaviour {
	public int monsterID;

	public float health = 3;
	public int attackforce = 1;

	public Transform targetTrans;

	public Transform monsterTrans;

	public GameObject attackTip;

	public Animation anim;
	public Animator animator;

	public float showDis = 60;
	public float alertDis = 60;
	public float attackDis = 30;

	public float showRate;
	/// <summary>
	/// Seconds the boss stays in the hurt state before UpdateHurt returns it to preStats.
	/// </summary>
	public float freezTime;

	public AnimationClip[] showAnims;
	/// <summary>
	/// Number of show variants; OnMonsterShow sends an index from 0 to showAnimCount - 1 as
	/// ShowAnimId, and at zero or less it sets no show trigger.
	/// </summary>
	public int showAnimCount;
	public AnimationClip idleAnim;
	public AnimationClip moveAnim;
	public AnimationClip hurtAnim;
	public AnimationClip dieAnim;

	public AudioClip showAudio;
	public AudioClip hurtAudio;
	public AudioClip dieAudio;

	public HPBarCtrl HPBar;
	public Transform HPTrans;
	public GameObject ExploreEffect;
	public Transform ExploreEffectTrans;

	public GameObject DeadTip;

	public GameObject deadHideObj;

	/// <summary>
	/// Chance from 0 to 1 that OnDie spawns DeadTip; 0.5 shows it on about half of deaths.
	/// </summary>
	public float showDeadTipRate = 0.5f;

	/// <summary>
	/// When above zero, RecycleAsset first hits Obstacle-layer colliders within this radius with
	/// bombDamage before the boss is removed.
	/// </summary>
	public float bombRange;
	public float bombDamage;

	public MonsterIdleMoveComponent idleMoveComponent;
	public MonsterAttackMoveComponent attackMoveComponent;

	public BossMonsterAttack monsterAttack;

	private Transform self;

	private AnimationClip showAnim;

	private AudioSource audioSource;
	/// <summary>
	/// Remaining health, while health holds the maximum, so the HP bar shows curHealth / health.
	/// </summary>
	private float curHealth;

	private BossMonsterStats stats;

	/// <summary>
	/// State to resume once the hurt freeze ends; EnterState records it only when not already hurt,
	/// so a chain of hits still returns to the state before the first one.
	/// </summary>
	private BossMonsterStats preStats;

	/// <summary>
	/// A bit mask rather than a layer index, as Physics.OverlapSphere in BombAround expects.
	/// </summary>
	private int obstacleLayer;

	public Transform DropItemShowPos;
	/// <summary>
	/// Drop for this boss, set by SetDropInfo or MakeDropInfo; when null, OnDie gives no reward.
	/// </summary>
	private MonsterDropItemConfig mDropItemCfg = null;

	private int tempDropNums = 0;

	/// <summary>
	/// Marks that the hurt sound has played for the current hurt clip, so UpdateHurt plays it once
	/// per clip.
	/// </summary>
	private bool isPlayHurtAudio;

	private string showAnimName;
	private string moveAnimName;
	private string hurtAnimName;

	public void SetDropInfo(MonsterDropItemConfig dropInfo) {
		mDropItemCfg = dropInfo;
	}

	public MonsterDropItemConfig GetDropInfo() {
		return mDropItemCfg;
	}

	private void Awake() {
		self = transform;
		curHealth = health;
		// All sounds go through MusicManager's AudioSource with PlayOneShot, so
		// MusicManager.instance must exist before Awake runs.
		audioSource = MusicManager.instance.GetComponent<AudioSource>();

		obstacleLayer = 1 << LayerMask.NameToLayer("Obstacle");


	}

	/// <summary>
	/// Resets the boss for a new spawn: the target defaults to the player, the state returns to 无
	/// so Update polls CheckShow again, and the model is hidden and re-centred.
	/// </summary>
	public void Init(MonsterGenerator monsterGenerator = null, Transform target = null, int looptimes = 0) {
		if (target == null) {
			targetTrans = PlayerControl.Instance.transform;
		}
		else {
			targetTrans = target;
		}
		stats = BossMonsterStats.无;
		preStats = stats;
		if (monsterGenerator != null) {
			// Health rises by half the generator value per loop, capped at three loops: generator
			// health 100 with looptimes 2 gives 200, and looptimes 3 or more gives 250. health is
			// overwritten too, so it stays the maximum for the bar ratio.
			curHealth = (monsterGenerator.health) * (1 + 0.5f * (looptimes > 3 ? 3 : looptimes));
			health = curHealth;
			attackforce = monsterGenerator.attackforce;
			if (monsterAttack != null) monsterAttack.damage = attackforce;
		}
		monsterTrans.localPosition = Vector3.zero;
		monsterTrans.localRotation = Quaternion.identity;
		monsterTrans.gameObject.SetActive(false);
		if (deadHideObj != null) deadHideObj.SetActive(true);
		if (attackTip != null) attackTip.SetActive(false);
		// The move components get the generator speed only when a generator is passed; spline
		// gizmo drawing is switched off either way.
		if (idleMoveComponent != null) {
			idleMoveComponent.Reset(true);
			if (monsterGenerator != null) idleMoveComponent.SetMoveSpeed(monsterGenerator.speed);
			if (idleMoveComponent.splineObstacleAttribute != null) {
				idleMoveComponent.splineObstacleAttribute.drawGizmos = false;
			}
		}
		if (attackMoveComponent != null) {
			attackMoveComponent.Reset(true);
			if (monsterGenerator != null) attackMoveComponent.SetMoveSpeed(monsterGenerator.speed);
			if (attackMoveComponent.splineObstacleAttribute != null) {
				attackMoveComponent.splineObstacleAttribute.drawGizmos = false;
			}
		}

		// A drop is chosen here only when the MONSTER_AI value is -2; otherwise mDropItemCfg keeps
		// what SetDropInfo or an earlier spawn left.
		if (GameDataManager.getVali(G_DataType.MONSTER_AI, false) == -2) {
			MakeDropInfo(looptimes);
		}
	}

	/// <summary>
	/// Takes the drop from MonsterDropManager for this monsterID and loop, lets AdjustModelDrop
	/// replace or clear an item 1502 drop, then rebuilds the preview under DropItemShowPos.
	/// </summary>
	private void MakeDropInfo(int looptimes) {
		mDropItemCfg = MonsterDropManager.instance.GetDropItemId(monsterID, looptimes);
		// AdjustModelDrop may turn this into 5 of item 2, or into null when the model type is
		// neither Equal nor Random.
		if (mDropItemCfg != null && mDropItemCfg.ItemId == 1502) {
			//话费结果
			mDropItemCfg = AdjustModelDrop(mDropItemCfg);
		}
		// For monster 3, a drop other than item 2 that the player already holds at least one of
		// becomes 25 of item 2.
		if (mDropItemCfg != null && monsterID == 3) {
			if (mDropItemCfg.ItemId != 2) {
				if (ItemManager.instance.GetItem(mDropItemCfg.ItemId).Count > 0) {
					mDropItemCfg = new MonsterDropItemConfig();
					mDropItemCfg.ItemId = 2;
					mDropItemCfg.AfterLoopTimes = 0;
					mDropItemCfg.DropWeight = 1;
					mDropItemCfg.ItemName = "";
					mDropItemCfg.MonsterId = 1;
					mDropItemCfg.Nums = 25;
				}
			}
		}
		// Only drops with a name get a preview; an empty ItemName, as in every item 2 replacement
		// made here, only clears the old preview.
		if (mDropItemCfg != null && !string.IsNullOrEmpty(mDropItemCfg.ItemName)) {
			if (DropItemShowPos != null) {
				// Destroy takes effect at the end of the frame, so removing children while
				// iterating the transform leaves the loop intact.
				foreach (Transform trans in DropItemShowPos) {
					Destroy(trans.gameObject);
				}
				GameObject dropItemShowObj = (GameObject)Instantiate(MonsterDropManager.instance.DropItemShowPrefab);
				dropItemShowObj.transform.parent = DropItemShowPos;
				dropItemShowObj.transform.localPosition = Vector3.zero;
				dropItemShowObj.transform.localScale = Vector3.one;
				dropItemShowObj.transform.localEulerAngles = Vector3.zero;
				dropItemShowObj.GetComponent<MonsterDropItemShow>().CreateShowItem(mDropItemCfg.ItemName);
				if (mDropItemCfg.ItemId == 1502) {
					// Adding it here lets later AdjustModelDrop calls count drops still on living
					// monsters; RecycleAsset subtracts it again.
					MonsterDropManager.instance.rmbNumInScene += mDropItemCfg.Nums;
					//话费提示音
					if (MonsterDropManager.instance.needShowHuaFeiMonsterHintSound)
						if (MonsterTypeManager.instance.GetMonsterModelType() == MonsterModelType.Equal) {
							MusicManager.instance.PlayMonsterFeeExist();
						}
					// Health is then replaced by the HuaFeiMonsterHealthConfigDict entry keyed by
					// the player's current item 1502 count, when such an entry exists.
					if (SpecialMonsterGeneratorManager.instance != null &&
						SpecialMonsterGeneratorManager.instance.HuaFeiMonsterHealthConfigDict.ContainsKey(ItemManager.instance.GetItem(1502).Count)) {
						curHealth = SpecialMonsterGeneratorManager.instance.HuaFeiMonsterHealthConfigDict[ItemManager.instance.GetItem(1502).Count].health;
						health = curHealth;
					}
				}
			}
		}
		else {
			if (DropItemShowPos != null) {
				foreach (Transform trans in DropItemShowPos) {
					Destroy(trans.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Limits item 1502 drops by a running total of held items, items waiting on monsters and this
	/// drop. Equal mode example: 40 held, 10 in scene and a drop of 10 make 60, which misses the 70
	/// rule but meets the 50 rule with Nums at least 10, so the result is 5 of item 2.
	/// </summary>
	private MonsterDropItemConfig AdjustModelDrop(MonsterDropItemConfig mDropItemCfg) {
		MonsterModelType mType = MonsterTypeManager.instance.GetMonsterModelType();
		//等额模式
		if (mType == MonsterModelType.Equal) {
			//如果话费数目超过100元
			if (ItemManager.instance.GetItem(1502).Count + MonsterDropManager.instance.rmbNumInScene + mDropItemCfg.Nums >= 100) {
				if (!SpecialMonsterGeneratorManager.instance.GetGiveResult()) {
					mDropItemCfg = new MonsterDropItemConfig();
					mDropItemCfg.ItemId = 2;
					mDropItemCfg.AfterLoopTimes = 0;
					mDropItemCfg.DropWeight = 1;
					mDropItemCfg.ItemName = "";
					mDropItemCfg.MonsterId = 1;
					mDropItemCfg.Nums = 5;
				}
			}
			else if (ItemManager.instance.GetItem(1502).Count + MonsterDropManager.instance.rmbNumInScene + mDropItemCfg.Nums >= 85) {
				SpecialMonsterGeneratorManager.instance.BeginGetGiveResult();
			}
			// These rules run after the ones above on the possibly replaced drop; a replacement
			// with Nums 5 can match again and yields the same 5 of item 2.
			if (ItemManager.instance.GetItem(1502).Count + MonsterDropManager.instance.rmbNumInScene + mDropItemCfg.Nums >= 70 && mDropItemCfg.Nums >= 5) {
				mDropItemCfg = new MonsterDropItemConfig();
				mDropItemCfg.ItemId = 2;
				mDropItemCfg.AfterLoopTimes = 0;
				mDropItemCfg.DropWeight = 1;
				mDropItemCfg.ItemName = "";
				mDropItemCfg.MonsterId = 1;
				mDropItemCfg.Nums = 5;
			}
			else if (ItemManager.instance.GetItem(1502).Count + MonsterDropManager.instance.rmbNumInScene + mDropItemCfg.Nums >= 50 && mDropItemCfg.Nums >= 10) {
				mDropItemCfg = new MonsterDropItemConfig();
				mDropItemCfg.ItemId = 2;
				mDropItemCfg.AfterLoopTimes = 0;
				mDropItemCfg.DropWeight = 1;
				mDropItemCfg.ItemName = "";
				mDropItemCfg.MonsterId = 1;
				mDropItemCfg.Nums = 5;
			}
			return mDropItemCfg;
		}
		//随机模式
		else if (mType == MonsterModelType.Random) {
			// Random mode totals the held item 1505 count instead of item 1502; a total of 50 or
			// more turns the drop into 5 of item 2.
			if (ItemManager.instance.GetItem(1505).Count + MonsterDropManager.instance.rmbNumInScene + mDropItemCfg.Nums >= 50) {
				mDropItemCfg = new MonsterDropItemConfig();
				mDropItemCfg.ItemId = 2;
				mDropItemCfg.AfterLoopTimes = 0;
				mDropItemCfg.DropWeight = 1;
				mDropItemCfg.ItemName = "";
				mDropItemCfg.MonsterId = 1;
				mDropItemCfg.Nums = 5;
			}
			else if (ItemManager.instance.GetItem(1505).Count + MonsterDropManager.instance.rmbNumInScene + mDropItemCfg.Nums >= 80) {
				mDropItemCfg = new MonsterDropItemConfig();
				mDropItemCfg.ItemId = 2;
				mDropItemCfg.AfterLoopTimes = 0;
				mDropItemCfg.DropWeight = 1;
				mDropItemCfg.ItemName = "";
				mDropItemCfg.MonsterId = 1;
				mDropItemCfg.Nums = 5;
			}
			return mDropItemCfg;
		}
		// Any other model type gives null, so the boss ends up with no drop.
		return null;
	}

	/// <summary>
	/// Show, idle, chase and attack advance only while Master.GameState is Running, but hurt and
	/// death keep timing in any game state; 回收资源 has no case, so a recycled boss does nothing until
	/// Init resets it.
	/// </summary>
	public void Update() {
		switch (stats) {
			case BossMonsterStats.无:
				CheckShow();
				break;
			case BossMonsterStats.出场:
				if (Master.GameState == GameState.Running)
					UpdateShowAnim();
				break;
			case BossMonsterStats.待机:
				if (Master.GameState == GameState.Running) {
					SerchTarget();
				}
				break;
			case BossMonsterStats.追踪目标:
				if (Master.GameState == GameState.Running)
					GotoTarget();
				break;
			case BossMonsterStats.攻击:
				if (Master.GameState == GameState.Running)
					UpdateAttack();
				break;
			case BossMonsterStats.受伤:
				UpdateHurt();
				break;
			case BossMonsterStats.死亡:
				UpdateDead();
				break;
		}
	}

	/// <summary>
	/// Runs the entry action for newStats and only then stores it, so the 受伤 branch still sees the
	/// previous state when saving preStats.
	/// </summary>
	private void EnterState(BossMonsterStats newStats) {
		switch (newStats) {
			case BossMonsterStats.出场:
				OnMonsterShow();
				break;
			case BossMonsterStats.待机:
				// Turns back on the collider that OnDie disables and shows the attackTip that Init
				// and OnDie hide.
				monsterTrans.GetComponent<Collider>().enabled = true;
				if (attackTip != null) attackTip.SetActive(true);

				animator.SetTrigger("IdleAnimTrigger");

				break;
			case BossMonsterStats.追踪目标:
				if (attackMoveComponent != null) {
					attackMoveComponent.Reset();
					attackMoveComponent.SetMoveTarget(targetTrans);
				}
				break;
			case BossMonsterStats.受伤:
				if (stats != BossMonsterStats.受伤)
					preStats = stats;
				// Each hit restarts the freeze timer and the hurt trigger, even while already
				// hurt.
				freezTimer = 0;
				PlayHurt();
				break;
			case BossMonsterStats.死亡:
				OnDie();
				break;
			case BossMonsterStats.回收资源:
				RecycleAsset();
				break;
		}
		stats = newStats;
	}

	private void CheckShow() {
		if (targetTrans == null) {
			targetTrans = PlayerControl.Instance.transform;
		}
		if (IsPlayerInArea(showDis)) {
			EnterState(BossMonsterStats.出场);
		}
	}

	private void OnMonsterShow() {
		monsterTrans.gameObject.SetActive(true);
		if (showAnimCount > 0) {
			// Integer Random.Range excludes the upper bound: showAnimCount 3 gives 0, 1 or 2.
			int i = UnityEngine.Random.Range(0, showAnimCount);
			animator.SetInteger("ShowAnimId", i);
			animator.SetTrigger("ShowAnimTrigger");
		}
		else {
			Debug.Log("展示动画数量");
		}
		if (showAudio != null && MusicManager.instance.IsMusicOn) audioSource.PlayOneShot(showAudio);
	}

	private void UpdateShowAnim() {
		// The show phase ends once the base-layer state is tagged ShowAnim and is past 95% of its
		// length.
		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("ShowAnim") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.95f) {
			EnterState(BossMonsterStats.待机);
		}
	}

	private void SerchTarget() {
		if (idleMoveComponent != null)
			idleMoveComponent.UpdateMove();
		//自动模式
		if (GameDataManager.getVali(G_DataType.MONSTER_AI, false) != -2) {
			if (IsPlayerInArea(alertDis)) {
				EnterState(BossMonsterStats.追踪目标);
			}
		}
	}

	private void GotoTarget() {
		if (attackMoveComponent != null) {
			attackMoveComponent.UpdateMove();
		}

		animator.SetTrigger("MoveAnimTrigger");
		if (InAttackArea()) {
			EnterState(BossMonsterStats.攻击);
		}
	}

	private void UpdateAttack() {
		if (monsterAttack != null) {
			monsterAttack.UpdateAttack();
		}
	}

	private float freezTimer;

	private void UpdateHurt() {
		freezTimer += Time.deltaTime;
		// Sets stats directly rather than through EnterState, so resuming repeats none of that
		// state's entry actions; with freezTime 0.5 the boss resumes about half a second after the
		// last hit.
		if (freezTimer > freezTime) {
			stats = preStats;
		}

		// The hurt sound waits until a HurtAnim clip is 25% through, and is re-armed when a
		// HurtAnim state is seen under 10% again, as when a new hurt clip starts.
		if (!isPlayHurtAudio) {
			if (animator.GetCurrentAnimatorStateInfo(0).IsTag("HurtAnim") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.25f) {
				if (hurtAudio != null) {
					if (MusicManager.instance.IsMusicOn) audioSource.PlayOneShot(hurtAudio);
				}
				isPlayHurtAudio = true;
			}
		}
		else {
			if (animator.GetCurrentAnimatorStateInfo(0).IsTag("HurtAnim") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.1f) {
				isPlayHurtAudio = false;
			}
		}


	}

	private void UpdateDead() {
		// At 95% of the death clip the boss moves to 回收资源, after which Update stops calling this;
		// from the halfway point the HP bar is hidden.
		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("DeadAnim") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.95f) {
			EnterState(BossMonsterStats.回收资源);
		}
		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("DeadAnim") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f) {
			HideHPBar();
		}
	}

	/// <summary>
	/// Compares squared distances, so dis 60 becomes 3600. While the player character runs back the
	/// test is inverted and true means farther than dis; otherwise true means closer.
	/// </summary>
	private bool IsPlayerInArea(float dis) {
		bool isRunBack =
			PlayerControl.Instance.character.isRunBack;
		float sqrMagnitude = (monsterTrans.position - targetTrans.position).sqrMagnitude;
		float disSqr = dis * dis;
		if (isRunBack && sqrMagnitude > disSqr || (!isRunBack) && sqrMagnitude < disSqr) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only strictly inside attackDis: 30 gives a squared limit of 900.
	/// </summary>
	public bool InAttackArea() {
		return (monsterTrans.position - targetTrans.position).sqrMagnitude < attackDis * attackDis;
	}

	#region BeAttack
	/// <summary>
	/// Damage counts only while health is above zero and the state is 攻击, 受伤, 追踪目标 or 待机, so hits
	/// before or during the show and after death are ignored.
	/// </summary>
	public void OnHurt(float damage) {
		if (curHealth > 0) {
			if (!(stats != BossMonsterStats.攻击 && stats != BossMonsterStats.受伤 && stats != BossMonsterStats.追踪目标)
				|| stats == BossMonsterStats.待机) {
				UpdateHealth(damage);
				//自动模式
				if (GameDataManager.getVali(G_DataType.MONSTER_AI, false) != -2) {
					EnterState(BossMonsterStats.受伤);
				}
				CheckDie();
			}
		}
	}



	/// <summary>
	/// Clamps health at zero and sends curHealth / health to the bar, so 90 of 120 gives 0.75; when
	/// no bar is set, one is fetched from PlayerAttackCtrl and kept.
	/// </summary>
	private void UpdateHealth(float damage) {
		curHealth -= damage;
		if (curHealth < 0) curHealth = 0;

		if (HPBar == null) {
			HPBar = PlayerAttackCtrl.Instance.GetHpBar().GetComponent<HPBarCtrl>();

			HPBar.gameObject.SetActive(true);
		}

		HPBar.SetValue(curHealth / health);
	}

	private void CheckDie() {
		if (curHealth <= 0) {
			EnterState(BossMonsterStats.死亡);
		}
	}

	/// <summary>
	/// Disables the collider so later hits stop, plays effects and the death trigger, and when
	/// MONSTER_AI is -2 hands the reward to LTUIInterface.
	/// </summary>
	private void OnDie() {
		monsterTrans.GetComponent<Collider>().enabled = false;

		if (dieAudio != null && MusicManager.instance.IsMusicOn) audioSource.PlayOneShot(dieAudio);

		if (DeadTip != null) {
			if (UnityEngine.Random.RandomRange(0f, 1f) < showDeadTipRate) {
				GameObject dt = (GameObject)Instantiate(DeadTip, monsterTrans.position, monsterTrans.rotation);
				Destroy(dt, 1);
			}
		}

		if (deadHideObj != null) deadHideObj.SetActive(false);
		if (attackTip != null) attackTip.SetActive(false);
		animator.SetTrigger("DeadAnimTrigger");
		if (ExploreEffect != null) {
			GameObject effect = (GameObject)Instantiate(ExploreEffect, ExploreEffectTrans.position, ExploreEffectTrans.rotation);
			Destroy(effect, 1.5f);
		}

		//以下是怪物死亡生成道具的代码
		if (GameDataManager.getVali(G_DataType.MONSTER_AI, false) == -2) {
			if (mDropItemCfg != null) {
				if (DropItemShowPos != null) {
					// In Random mode an item 1502 drop is shown as item 1505, and the preview is
					// then removed.
					if (MonsterTypeManager.instance.GetMonsterModelType() == MonsterModelType.Random && mDropItemCfg.ItemId == 1502) {
						LTUIInterface.instance.ShowMonsterRewardAni(1505, mDropItemCfg.Nums, DropItemShowPos.position);
					}
					else {
						LTUIInterface.instance.ShowMonsterRewardAni(mDropItemCfg.ItemId, mDropItemCfg.Nums, DropItemShowPos.position);
					}

					foreach (Transform trans in DropItemShowPos) {
						Destroy(trans.gameObject);
					}
				}
				else {
					//在死亡之后生成奖励
					if (mDropItemCfg.ItemId == 2) {
						// Item 2 amounts run from 60% of Nums to just under 120%, since integer
						// Random.Range excludes the maximum: Nums 25 gives 15 to 29, and Nums 1
						// gives Range(0, 1), which is 0 and is raised to 1.
						tempDropNums = UnityEngine.Random.Range((mDropItemCfg.Nums * 3) / 5, (mDropItemCfg.Nums * 6) / 5);
						if (tempDropNums == 0)
							tempDropNums = 1;
					}
					else
						tempDropNums = mDropItemCfg.Nums;

					LTUIInterface.instance.ShowMonsterRewardAni(mDropItemCfg.ItemId, tempDropNums, monsterTrans.position);
				}
			}
		}
	}

	//****************************************************************
    //Behaviour
	//****************************************************************

	private void HideHPBar() {
		if (HPBar != null) {
			HPBar.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Takes this boss's item 1502 drop back out of rmbNumInScene in both branches, then removes
	/// the boss at once or leaves removal to BombAround after the blast.
	/// </summary>
	public void RecycleAsset() {
		if (bombRange > 0) {
			if(mDropItemCfg != null && mDropItemCfg.ItemId == 1502) {
				MonsterDropManager.instance.rmbNumInScene -= mDropItemCfg.Nums;
			}
			StartCoroutine(BombAround());
		}
		else {
			if(mDropItemCfg != null && mDropItemCfg.ItemId == 1502) {
				MonsterDropManager.instance.rmbNumInScene -= mDropItemCfg.Nums;
			}
			MonsterManager.Instance.RemoveMonsterOutGround(self);
		}
	}

	/// <summary>
	/// Hides the model, then sends OnHurt with bombDamage up the hierarchy of each Obstacle-layer
	/// collider in range, one per frame, and removes the boss after the last; DontRequireReceiver
	/// skips objects without OnHurt.
	/// </summary>
	private IEnumerator BombAround() {
		monsterTrans.gameObject.SetActive(false);
		Collider[] hits = Physics.OverlapSphere(monsterTrans.position, bombRange, obstacleLayer);
		for (int i = 0; i < hits.Length; i++) {
			hits[i].transform.SendMessageUpwards("OnHurt", bombDamage, SendMessageOptions.DontRequireReceiver);
			yield return 1;
		}
		MonsterManager.Instance.RemoveMonsterOutGround(self);
	}

	private void PlayHurt() {
		animator.SetTrigger("HurtAnimTrigger");
	}

	#endregion
}
