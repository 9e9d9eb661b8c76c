/*
 * Runs one monster as a per-frame state machine. Init resets the monster and reads its target,
 * health and speed from an optional generator. Update dispatches on the current MonsterStats
 * value, and EnterState runs each state's entry work before it stores the new state. OnHurt lowers
 * health, refreshes an HP bar and may switch the monster to the hurt or death state. When the
 * MUSIC data value is -2, Init rolls a drop from MonsterDropManager, the monster never chases, and
 * OnDie pays the drop out as a reward animation. RecycleAsset can damage nearby obstacles before
 * it returns the monster to MonsterManager.
 */
using UnityEngine;
using System.Collections;

public class MonsterControl : MonoBehaviour {

    public int monsterID;
	//****************
	Transform self;
	public Transform targetTrans;
	public Transform monsterTrans;
	public float health = 3;
    public int attackforce = 1;
	public GameObject attackTip;

	//***动画
	public Animation anim;
	AnimationClip showAnim;
	public float showDis = 60;
	public float showRate;
	public float alertDis = 60;
	public float freezTime;
    public float attackDis = 30;
	public AnimationClip[] showAnims;
	public AnimationClip idleAnim;
	public AnimationClip moveAnim;
	public AnimationClip hurtAnim;
	public AnimationClip dieAnim;
	//***声音
	AudioSource audioSource;
	public AudioClip showAudio;
	public AudioClip hurtAudio;
	public AudioClip dieAudio;
	//***血量
	float curHealth;
	public HPBarCtrl HPBar;
	public Transform HPTrans;
	//***爆炸
	public GameObject ExploreEffect;
	public Transform ExploreEffectTrans;
	MonsterStats stats;
	MonsterStats preStats;
	public GameObject DeadTip;
	public float showDeadTipRate = 0.5f;
	public GameObject deadHideObj;
	int obstacleLayer;
	public float bombRange;
	public float bombDamage;
	//***ai组件
	public MonsterIdleMoveComponent idleMoveComponent;
	public MonsterAttackMoveComponent attackMoveComponent;
	public MonsterAttack monsterAttack;
    //***掉落道具
    public Transform DropItemShowPos;
    MonsterDropItemConfig mDropItemCfg = null;
	int tempDropNums = 0;
    public void SetDropInfo(MonsterDropItemConfig dropInfo){
        mDropItemCfg=dropInfo;
    }

    public MonsterDropItemConfig GetDropInfo()
    {
        return mDropItemCfg;
    }
	
	/// <summary>
	/// Caches the transform and the shared MusicManager audio source once. obstacleLayer is a bit
	/// mask (1 shifted by the layer index), so BombAround can pass it straight to
	/// Physics.OverlapSphere.
	/// </summary>
	private void Awake(){
		self = transform;
		curHealth = health;
		audioSource = MusicManager.instance.GetComponent<AudioSource>();
		obstacleLayer = 1 << LayerMask.NameToLayer("Obstacle");
        if (moveAnim != null)
            this._moveAnimName = moveAnim.name;
        if (dieAnim != null)
            this._dieAnimName = dieAnim.name;
        // Falls back to the Animation on monsterTrans when none is assigned. Every later Play and
        // indexer call expects anim to be set.
        if (anim == null)
        {
            if (monsterTrans.GetComponent<Animation>() != null)
                anim = monsterTrans.GetComponent<Animation>();
        }
	}
	
	/// <summary>
	/// Has to run before a monster is reused. It puts the state back to 无, restores health, hides
	/// the model until CheckShow reveals it, and rewinds both move components.
	/// </summary>
	public void Init(MonsterGenerator monsterGenerator = null, Transform target = null, int looptimes = 0){
		if (target == null)
			targetTrans = PlayerControl.Instance.transform;
		else
			targetTrans = target;
		
		stats = MonsterStats.无;
		preStats = stats;
		curHealth = health;
		
		if (monsterGenerator != null)
		{
			// Generator health grows by half for each loop, capped at three loops. A base of 10
			// gives 15 at loop 1, 20 at loop 2, and 25 at loop 3 or any later loop.
			curHealth = monsterGenerator.health * (1 + 0.5f * (looptimes > 3 ? 3 : looptimes));
			// health is overwritten as well, so the ratio curHealth / health that the HP bar uses
			// starts at 1.
			health = curHealth;
			attackforce = monsterGenerator.attackforce;
			if (monsterAttack != null)
				monsterAttack.damage = attackforce;
		}
		
		monsterTrans.localPosition = Vector3.zero;
		monsterTrans.localRotation = Quaternion.identity;
		monsterTrans.gameObject.SetActive(false);
		if (deadHideObj != null) deadHideObj.SetActive(true);
		if (attackTip != null) attackTip.SetActive(false);
		
		if (idleMoveComponent != null)
		{
			idleMoveComponent.Reset(true);
			if (monsterGenerator != null)
				idleMoveComponent.SetMoveSpeed(monsterGenerator.speed);
            if (idleMoveComponent.splineObstacleAttribute != null) {
                idleMoveComponent.splineObstacleAttribute.drawGizmos = false;
			}
		}
		
		if (attackMoveComponent != null)
		{
			attackMoveComponent.Reset(true);
			if (monsterGenerator != null)
				attackMoveComponent.SetMoveSpeed(monsterGenerator.speed);
            if (attackMoveComponent.splineObstacleAttribute != null)
                attackMoveComponent.splineObstacleAttribute.drawGizmos = false;
		}
        // Drops are only rolled in the -2 mode. MakeDropInfo may overwrite health for RMB
        // carriers, so it has to run after the health assignments above.
        if (GameDataManager.getVali(G_DataType.MUSIC) == -2)
        {
            MakeDropInfo(looptimes);
        }
	}

	/// <summary>
	/// Picks this monster's drop, may swap it for gold, and rebuilds the icon under
	/// DropItemShowPos. A shown RMB drop is added to the manager's rmbNumInScene.
	/// </summary>
	void MakeDropInfo(int looptimes){
		Debug.LogError("生成掉落信息");
		mDropItemCfg = MonsterDropManager.instance.GetDropItemId (monsterID, looptimes);
		
        if (mDropItemCfg != null && mDropItemCfg.ItemId == (int)ItemEnum.RMB) {
			// AdjustModelDrop returns null outside the DaLuanDou and Furnace model types, and that
			// null removes the RMB drop entirely.
			mDropItemCfg = AdjustModelDrop(mDropItemCfg);
        }
        // Monster 3 keeps a non-gold drop only while the player holds none of that item. Otherwise
        // the drop becomes 25 gold.
        if (mDropItemCfg != null && monsterID == 3)
        {
            if (mDropItemCfg.ItemId != (int)ItemEnum.GOLD)
            {
                if (ItemManager.instance.GetItem(mDropItemCfg.ItemId).Count > 0)
                {
                    mDropItemCfg = new MonsterDropItemConfig();
                    mDropItemCfg.ItemId = (int)ItemEnum.GOLD;
                    mDropItemCfg.AfterLoopTimes = 0;
                    mDropItemCfg.DropWeight = 1;
                    mDropItemCfg.ItemName = "";
                    mDropItemCfg.MonsterId = 1;
                    mDropItemCfg.Nums = 25;
                }
            }
        }
        // Gold replacements have an empty ItemName, so they take the else branch: old icons are
        // cleared and no new icon is shown.
        if (mDropItemCfg != null && !string.IsNullOrEmpty(mDropItemCfg.ItemName)){
			if (DropItemShowPos != null){
				// Clearing the anchor first keeps a reused monster from stacking icons. Destroy
				// only takes effect at the end of the frame.
				foreach (Transform item in DropItemShowPos) {
					Destroy(item.gameObject);
				}
				
				GameObject go = Instantiate(MonsterDropManager.instance.DropItemShowPrefab);
				
				go.transform.parent = DropItemShowPos;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.transform.localEulerAngles = Vector3.zero;

                go.GetComponent<MonsterDropItemShow>().CreateShowItem(mDropItemCfg.ItemName);//引用显示图标

                if (mDropItemCfg.ItemId == (int)ItemEnum.RMB) {
					MonsterDropManager.instance.rmbNumInScene += mDropItemCfg.Nums;
					if (MonsterDropManager.instance.needShowHuaFeiMonsterHintSound)
						if (MonsterTypeManager.instance.GetMonsterModelType () == MonsterModelType.DaLuanDou) {
							MusicManager.instance.PlayMonsterFeeExist ();
						}
					// The health override is keyed by the amount of RMB the player already holds.
					// A count that is missing from the dictionary leaves the generator health in
					// place.
					if (SpecialMonsterGeneratorManager.instance != null && SpecialMonsterGeneratorManager.instance.HuaFeiMonsterHealthConfigDict.ContainsKey (ItemManager.instance.GetItem ((int)ItemEnum.RMB).Count)) {
						curHealth = SpecialMonsterGeneratorManager.instance.HuaFeiMonsterHealthConfigDict [ItemManager.instance.GetItem ((int)ItemEnum.RMB).Count].health;
						health = curHealth;
					}

				}
			}
		}
		else{
			if (DropItemShowPos != null){
				foreach (Transform item in DropItemShowPos){
					Destroy(item.gameObject);
				}
			}
		}
	}
	/// <summary>
	/// Limits premium drops by a projected total: the amount the player owns, plus the amount
	/// already dropped in the scene, plus this drop.
	/// </summary>
	private MonsterDropItemConfig AdjustModelDrop(MonsterDropItemConfig mDropItemCfg){
		if (MonsterTypeManager.instance.GetMonsterModelType () == MonsterModelType.DaLuanDou) {
			//大乱斗
			if (ItemManager.instance.GetItem ((int)ItemEnum.RMB).Count + MonsterDropManager.instance.rmbNumInScene + mDropItemCfg.Nums >= 100) {
				if (!SpecialMonsterGeneratorManager.instance.GetGiveResult ()) {
					mDropItemCfg = new MonsterDropItemConfig ();
					mDropItemCfg.ItemId = (int)ItemEnum.GOLD;
					mDropItemCfg.AfterLoopTimes = 0;
					mDropItemCfg.DropWeight = 1;
					mDropItemCfg.ItemName = "";
					mDropItemCfg.MonsterId = 1;
					mDropItemCfg.Nums = 5;
				}
			}else if (ItemManager.instance.GetItem ((int)ItemEnum.RMB).Count + MonsterDropManager.instance.rmbNumInScene + mDropItemCfg.Nums >= 85) {
				// From 85 up to 99, only the give-result check is started and the drop is kept.
				SpecialMonsterGeneratorManager.instance.BeginGetGiveResult ();
			}

			// This check runs even after the swap above, using the Nums of the current entry. With
			// 40 owned, 5 in the scene and a drop of 10, the total is 55, so the 50 rule turns the
			// drop into 5 gold. A drop of 5 at the same holdings totals 50, but its Nums is under
			// 10, so it passes.
			if (ItemManager.instance.GetItem ((int)ItemEnum.RMB).Count + MonsterDropManager.instance.rmbNumInScene + mDropItemCfg.Nums >= 70 && mDropItemCfg.Nums >= 5) {
				mDropItemCfg = new MonsterDropItemConfig ();
				mDropItemCfg.ItemId = (int)ItemEnum.GOLD;
				mDropItemCfg.AfterLoopTimes = 0;
				mDropItemCfg.DropWeight = 1;
				mDropItemCfg.ItemName = "";
				mDropItemCfg.MonsterId = 1;
				mDropItemCfg.Nums = 5;
			} else if (ItemManager.instance.GetItem ((int)ItemEnum.RMB).Count + MonsterDropManager.instance.rmbNumInScene + mDropItemCfg.Nums >= 50 &&  mDropItemCfg.Nums >= 10) {
				mDropItemCfg = new MonsterDropItemConfig ();
				mDropItemCfg.ItemId = (int)ItemEnum.GOLD;
				mDropItemCfg.AfterLoopTimes = 0;
				mDropItemCfg.DropWeight = 1;
				mDropItemCfg.ItemName = "";
				mDropItemCfg.MonsterId = 1;
				mDropItemCfg.Nums = 5;
			}
			return mDropItemCfg;
		} else if (MonsterTypeManager.instance.GetMonsterModelType () == MonsterModelType.Furnace) {
			//魔法世界
			if (ItemManager.instance.GetItem ((int)ItemEnum.DIAMOND).Count + MonsterDropManager.instance.rmbNumInScene + mDropItemCfg.Nums >= 50 && mDropItemCfg.Nums >= 10) {
				mDropItemCfg = new MonsterDropItemConfig ();
				mDropItemCfg.ItemId = (int)ItemEnum.GOLD;
				mDropItemCfg.AfterLoopTimes = 0;
				mDropItemCfg.DropWeight = 1;
				mDropItemCfg.ItemName = "";
				mDropItemCfg.MonsterId = 1;
				mDropItemCfg.Nums = 5;
			} else if (ItemManager.instance.GetItem ((int)ItemEnum.DIAMOND).Count >= 90) {//一百，容不得太多
				mDropItemCfg = new MonsterDropItemConfig ();
				mDropItemCfg.ItemId = (int)ItemEnum.GOLD;
				mDropItemCfg.AfterLoopTimes = 0;
				mDropItemCfg.DropWeight = 1;
				mDropItemCfg.ItemName = "";
				mDropItemCfg.MonsterId = 1;
				mDropItemCfg.Nums = 5;
			}
            return mDropItemCfg;
		} else
			return null;
	}
	
	//****************更新*********************
	public void Update(){
		switch(stats){		
			case MonsterStats.无:
				CheckShow();
				break;
			case MonsterStats.出场:
				if(Master.GameState==GameState.Running)
					UpdateShowAnim();
				break;
			case MonsterStats.待机:
                if (Master.GameState == GameState.Running)
                    {
				SerchTarget();
			}
				break;
			case MonsterStats.追踪目标:
				if(Master.GameState==GameState.Running)
					GotoTarget();
				break;
			case MonsterStats.攻击:
				if(Master.GameState==GameState.Running)
					UpdateAttack();
				break;
			case MonsterStats.受伤:
				UpdateHurt();
				break;
			case MonsterStats.死亡:
				UpdateDead();
				break;
			}
	}
	
	/// <summary>
	/// Entry work runs before stats is assigned, so the 受伤 case can still read the previous state.
	/// </summary>
	private void EnterState(MonsterStats newStats){
		switch(newStats){
		case MonsterStats.出场:
			OnMonsterShow();
			break;
		case MonsterStats.待机:
			monsterTrans.GetComponent<Collider>().enabled = true;
			if (attackTip != null) attackTip.SetActive(true);
			if (idleAnim != null)
				anim.Play(idleAnim.name);
			break;
		case MonsterStats.追踪目标:
			if (attackMoveComponent != null)
			{
				attackMoveComponent.Reset(false);
				attackMoveComponent.SetMoveTarget(targetTrans);
			}
			break;
		case MonsterStats.受伤:
			// Repeated hits while already hurt keep the state saved before the first hit.
			// UpdateHurt therefore returns to chasing or attacking, not to 受伤.
			if(stats!=MonsterStats.受伤)
				preStats = stats;
            // Every new hit restarts the freeze timer.
            _freezTimer = 0;
			if (hurtAnim != null)
			{
                _hurtAnimName = hurtAnim.name;
                anim.Play (_hurtAnimName);
				// Queues the move clip so it resumes once the hurt clip ends.
				if (moveAnim != null)
                    anim.PlayQueued (this._moveAnimName);
			}
			break;
		case MonsterStats.死亡:
			OnDie();
			break;
		case MonsterStats.回收资源:
			RecycleAsset();
			break;
		}
		stats = newStats;
	}

	void CheckShow(){

		if (targetTrans == null)
		{
			targetTrans = PlayerControl.Instance.transform;
		}
		
		if(IsPlayerInArea(showDis)){
			EnterState(MonsterStats.出场);
		}
	}
	
	void OnMonsterShow(){
		monsterTrans.gameObject.SetActive(true);
		if (showAnims != null && showAnims.Length != 0)
		{
			// Integer Random.Range excludes the upper bound, so the index runs from 0 to Length-1.
			showAnim = showAnims[Random.Range(0, showAnims.Length)];
            this._showAnimName = showAnim.name;
            // The show clip is rewound and looped. UpdateShowAnim moves on once its normalizedTime
            // passes 0.95.
            anim[this._showAnimName].time = 0;
			anim[this._showAnimName].wrapMode = WrapMode.Loop;
			anim.Play (this._showAnimName);
		}
		else
		{
			showAnim = null;
		}
		if(showAudio != null && MusicManager.instance.IsMusicOn)
			audioSource.PlayOneShot(showAudio);
	}
	
	void UpdateShowAnim(){
		// Without a show clip, the monster goes idle on the first Running frame after it appears.
		if(showAnim == null){
			EnterState(MonsterStats.待机);
		}else if(anim[this._showAnimName].normalizedTime > 0.95f){
			EnterState(MonsterStats.待机);
		}
	}
	
	void SerchTarget(){
		if (idleMoveComponent != null)
			idleMoveComponent.UpdateMove();
		// In the -2 mode the monster only wanders and never switches to chasing.
		if (GameDataManager.getVali(G_DataType.MUSIC) != -2)
		{
			if(IsPlayerInArea(alertDis)){
				EnterState(MonsterStats.追踪目标);
			}
		}
	}
	
	void GotoTarget(){
		if (attackMoveComponent != null)
		{
			attackMoveComponent.UpdateMove();
		}
        if (moveAnim != null)
            anim.Play (this._moveAnimName);
		// Once in 攻击, the monster is driven each frame by monsterAttack.UpdateAttack.
		if(InAttackArea()){
			EnterState(MonsterStats.攻击);
		}
	}
	
	void UpdateAttack(){
		if (monsterAttack != null) {
			monsterAttack.UpdateAttack ();
		}
	}
	
	/// <summary>
	/// Latch that makes the hurt sound play once per pass of the hurt clip.
	/// </summary>
	bool _isPlayHurtAudio = false;
	float _freezTimer;
    private string _showAnimName;
    private string _moveAnimName;
    private string _hurtAnimName;
    private string _dieAnimName;
	void UpdateHurt(){
		_freezTimer += Time.deltaTime;
		// stats is set directly, not through EnterState, so no entry work runs again on recovery.
		// With freezTime 0.3, the monster resumes on the first frame after more than 0.3 seconds
		// have built up.
		if(_freezTimer > freezTime){
			stats = preStats;
		}

		if (hurtAnim != null) {
			if (!_isPlayHurtAudio){
				// The sound starts a quarter of the way into the clip. It is re-armed only when
				// normalizedTime drops back under 0.1, as it does when the clip starts again.
				if (anim [this._hurtAnimName].normalizedTime > 0.25f) {
					if (hurtAudio != null){
						if(MusicManager.instance.IsMusicOn)
							audioSource.PlayOneShot(hurtAudio);
					}
					_isPlayHurtAudio = true;
				}
			}else{
				if(anim[this._hurtAnimName].normalizedTime < 0.1f){
					_isPlayHurtAudio = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Hides the HP bar halfway through the death clip and recycles the monster past 95%. With no
	/// death clip, the monster recycles on its first Update in 死亡.
	/// </summary>
	void UpdateDead(){
		if (dieAnim == null) {
			EnterState(MonsterStats.回收资源);
		} else {
			if(anim[this._dieAnimName].normalizedTime > 0.95f){
				EnterState(MonsterStats.回收资源);
			}
			if(anim[this._dieAnimName].normalizedTime > 0.5f){
				HideHPBar();
			}
		}
	}
	
	/// <summary>
	/// Compares squared distances. With dis 60, b is 3600, so a target 50 away (2500) counts as
	/// inside. While the player's character has isRunBack set, the test flips and true means
	/// farther than dis.
	/// </summary>
	bool IsPlayerInArea(float dis){

		bool isInSpecialRange = PlayerControl.Instance.character.isRunBack;

		float a = (monsterTrans.position - targetTrans.position).sqrMagnitude;
		float b = dis * dis;
		
		if((isInSpecialRange && a > b)
		   || (!isInSpecialRange && a < b)){
			return true;
			
		}else{
			
			return false;
		}
	}

	/// <summary>
	/// The comparison is strict, so a target exactly attackDis away is out of range.
	/// </summary>
	public bool InAttackArea(){
        return (monsterTrans.position - targetTrans.position).sqrMagnitude < (attackDis*attackDis);
	}
	
	/// <summary>
	/// Hits are ignored in 无, 出场 and 死亡, and once health is zero. The curHealth check means only
	/// the first lethal hit reaches CheckDie.
	/// </summary>
	public void OnHurt(float damage){
		if(curHealth > 0){
			if(stats == MonsterStats.攻击 
			   || stats == MonsterStats.受伤 
			   || stats == MonsterStats.追踪目标
			   || stats == MonsterStats.待机){
				UpdateHealth(damage);
				if (GameDataManager.getVali(G_DataType.MUSIC) != -2)
					EnterState(MonsterStats.受伤);
				// CheckDie runs after the hurt transition, so a lethal hit ends in 死亡 and OnDie
				// runs.
				CheckDie();
			}
		}
	}
	
	/// <summary>
	/// Clamping health at zero keeps the bar ratio between 0 and 1. On the first hit, the bar is
	/// fetched from PlayerAttackCtrl and bound to this monster.
	/// </summary>
	void UpdateHealth(float damage){
		curHealth -= damage;
		if (curHealth < 0)  curHealth = 0;
	
		if(HPBar == null){
			HPBar = PlayerAttackCtrl.Instance.GetHpBar().GetComponent<HPBarCtrl>();
			HPBar.SetMaster (this,curHealth/health);
			HPBar.gameObject.SetActive(true);
		}
		
		HPBar.SetValue(curHealth/ health);
	}
	
	void CheckDie(){
		if(curHealth <= 0){
			EnterState(MonsterStats.死亡);
		}
	}
	
	/// <summary>
	/// Turns off the collider, then plays the sound, tip and explosion effects and dispatches
	/// MonsterDieEvent. In the -2 mode it also pays out the rolled drop.
	/// </summary>
	void OnDie(){
		monsterTrans.GetComponent<Collider>().enabled = false;
		if(dieAudio != null &&  MusicManager.instance.IsMusicOn)
			audioSource.PlayOneShot(dieAudio);
		if (DeadTip != null)
		{
			// With showDeadTipRate 0.5, about half of all deaths spawn the tip, which is destroyed
			// after one second.
			if(Random.RandomRange(0,1f) < showDeadTipRate)
			{
				GameObject go = (GameObject)Instantiate(DeadTip,monsterTrans.position,monsterTrans.rotation);
				Destroy(go, 1);
			}
		}
		if (deadHideObj != null) deadHideObj.SetActive(false);
		if (attackTip != null) attackTip.SetActive(false);
		GameEventDispatcher.dispatcherEvent(this,
			                                    new MonsterDieEvent(this));

        if (dieAnim != null) {

            // The death clip is looped, so the normalizedTime thresholds in UpdateDead decide when
            // to recycle.
            anim[this._dieAnimName].wrapMode = WrapMode.Loop;
            anim.CrossFade (this._dieAnimName);
		}
		
		if(ExploreEffect != null){
			GameObject go = (GameObject)Instantiate(ExploreEffect,ExploreEffectTrans.position,ExploreEffectTrans.rotation);//采用预设体生产
			Destroy(go,1.5f);
		}

		if (GameDataManager.getVali (G_DataType.MUSIC) == -2) {
			if (mDropItemCfg != null) {
				if (DropItemShowPos != null) {
					if(MonsterTypeManager.instance.GetMonsterModelType() == MonsterModelType.Furnace && mDropItemCfg.ItemId == (int)ItemEnum.RMB){
						LTUIInterface.instance.ShowMonsterRewardAni (1505, mDropItemCfg.Nums, DropItemShowPos.position);//魔法世界人民币表示钻石
					}else{
						LTUIInterface.instance.ShowMonsterRewardAni (mDropItemCfg.ItemId, mDropItemCfg.Nums, DropItemShowPos.position);
					}


					foreach (Transform item in DropItemShowPos) {
						Destroy (item.gameObject);
					}
					}else{//若无掉落特效控件,直接生成奖励，比如奖励钻石在魔法世界
						if (mDropItemCfg.ItemId == (int)ItemEnum.GOLD) {
							// Without an icon anchor, gold amounts vary from 3/5 of Nums to just
							// under 6/5 of Nums. Nums 25 gives Random.Range(15, 30), so 15 to 29.
							// Nums 1 gives Range(0, 1), which is always 0 and is then raised to 1.
							tempDropNums = Random.Range (mDropItemCfg.Nums * 3 / 5, mDropItemCfg.Nums * 6 / 5);
							if(tempDropNums == 0)
								tempDropNums = 1;
						}
						else
							tempDropNums = mDropItemCfg.Nums;
						LTUIInterface.instance.ShowMonsterRewardAni (mDropItemCfg.ItemId, tempDropNums, monsterTrans.position);
					}

				}
			}
	}

	void HideHPBar(){
		if(HPBar != null){
			HPBar.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Takes this monster's RMB amount back out of rmbNumInScene, the counter that MakeDropInfo
	/// adds to, before it explodes or returns the monster to MonsterManager.
	/// </summary>
	public void RecycleAsset ()
	{
		if(bombRange > 0)
		{
			if(mDropItemCfg!=null&&mDropItemCfg.ItemId==(int)ItemEnum.RMB){
				MonsterDropManager.instance.rmbNumInScene -= mDropItemCfg.Nums;
			}
            StartCoroutine(BombAround());
		}else{
			if(mDropItemCfg!=null&&mDropItemCfg.ItemId==(int)ItemEnum.RMB){
				MonsterDropManager.instance.rmbNumInScene -= mDropItemCfg.Nums;
			}
			MonsterManager.Instance.RemoveMonsterOutGround(self);
		}
	}

    /// <summary>
    /// Hides the model and sends OnHurt with bombDamage up the hierarchy of each obstacle collider
    /// within bombRange, one collider per frame. Only after that does it return the monster.
    /// DontRequireReceiver stops objects that have no OnHurt from raising an error.
    /// </summary>
    IEnumerator BombAround()
    {
		monsterTrans.gameObject.SetActive(false);		
		Collider[] hits = Physics.OverlapSphere(monsterTrans.position, bombRange, obstacleLayer);		
		for (int i = 0; i < hits.Length; i++)
		{
			hits [i].transform.SendMessageUpwards ("OnHurt", bombDamage, SendMessageOptions.DontRequireReceiver);
            yield return 1;
		}
		MonsterManager.Instance.RemoveMonsterOutGround(self);
	}
}
