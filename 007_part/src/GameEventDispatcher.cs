/*
 * Defines the event payload classes that game code builds and sends through
 * GameEventDispatcher.dispatcherEvent, as SplineRun does for state changes. Each class passes a
 * fixed string key to the GameEvent base constructor, and that same string is exposed as a public
 * constant, so code can refer to the key without repeating the literal. The public fields carry
 * the data for one event, such as the character involved, a duration or a damage amount. Most
 * classes have a single constructor that fills every field, and the exceptions are noted where
 * they are declared.
 */
using UnityEngine;

/// <summary>
/// Carries an AnimatorEventType and an integer param, which is 0 when the caller passes none.
/// </summary>
public class AnimatorEvent : GameEvent
{
	public const string Name = "Player_Animator_Evt";
	public AnimatorEventType eventType;
	public int param = 0;

	public AnimatorEvent(AnimatorEventType type, int _param = 0)
		: base("Player_Animator_Evt")
	{
		this.eventType = type;
		this.param = _param;
		
	}
}
/// <summary>
/// Acceleration start or stop for a character, with how long the boost lasts.
/// </summary>
public class CharacterAccEvent : GameEvent
{
	public const string Name = "CHARACTER_ACC_EVT";
	
	public bool isAcc;
	public CharacterControl characterCtrl;
	public float accTime;

    public CharacterAccEvent(bool isAcc, CharacterControl characterCtrl, float accTime) : base("CHARACTER_ACC_EVT")
	{
		this.isAcc = isAcc;
		this.characterCtrl = characterCtrl;
		this.accTime = accTime;		
	}
	
	/// <summary>
	/// Short form that sets only the flag; characterCtrl is null and accTime keeps its default of
	/// 0.
	/// </summary>
	public CharacterAccEvent(bool isAcc) : base("CHARACTER_ACC_EVT")
	{
		this.isAcc = isAcc;
		this.characterCtrl = null;
	}

	
}
/// <summary>
/// Acceleration that also carries damage and a top speed, in addition to the flag, character and
/// duration.
/// </summary>
public class CharacterAccHitEvent : GameEvent
{
	public const string Name = "CHARACTER_HIT_ACC_EVT";
	
	public bool isAcc;
	public CharacterControl characterCtrl;
	public float accTime;
	public float damage;
	public float maxSpeed;
	
	public CharacterAccHitEvent(bool isAcc, CharacterControl characterCtrl, float accTime, float _damage,float _maxSpeed) : base("CHARACTER_HIT_ACC_EVT")
	{
		this.isAcc = isAcc;
		this.characterCtrl = characterCtrl;
		this.accTime = accTime;
		this.damage = _damage;
		this.maxSpeed = _maxSpeed;
	}
	
	/// <summary>
	/// Short form that sets only the flag, leaving characterCtrl null and accTime, damage and
	/// maxSpeed at 0.
	/// </summary>
	public CharacterAccHitEvent(bool isAcc) : base("CHARACTER_HIT_ACC_EVT")
	{
		this.isAcc = isAcc;
		this.characterCtrl = null;
	}

	
}
/// <summary>
/// Describes a bounce from startPos toward target, using a horizontal speed and a gravity value.
/// </summary>
public class CharacterBounceEvent : GameEvent
{
	public const string Name = "CHARACTER_BOUNCE_EVT";
	
	public Vector3 target;
	public Vector3 startPos;
	public float gravity;
	public float speedX;
	public CharacterControl playerControl;

	/// <summary>
	/// The arguments take speedX before gravity, which is the reverse of the field order, so two
	/// float arguments can be swapped without the compiler noticing.
	/// </summary>
	public CharacterBounceEvent(Vector3 target, Vector3 startPos, float speedX, float gravity, CharacterControl playerControl) : base("CHARACTER_BOUNCE_EVT")
	{
		this.target = target;
		this.startPos = startPos;
		this.speedX = speedX;
		this.gravity = gravity;
		this.playerControl = playerControl;
	}
}
/// <summary>
/// Its key is CHARACTER_INVINCIBLE_EVT, which is worded differently from the class name, so refer
/// to it through the Name constant.
/// </summary>
public class CharacterCleanObstacleEvent : GameEvent
{
	public const string Name = "CHARACTER_INVINCIBLE_EVT";
	
	public CharacterCleanObstacleEvent() : base("CHARACTER_INVINCIBLE_EVT")
	{
	}
}
public class CharacterDieEvent : GameEvent
{
	public const string Name = "CHARACTER_DIE_EVT";
	
	public CharacterDieEvent() : base("CHARACTER_DIE_EVT")
	{
	}
}
public class CharacterEnterGroundEvent : GameEvent
{
	public const string Name = "CHARACTER_ENTER_GROUND_EVT";
	
	public Ground ground;
	/// <summary>
	/// The constructor does not set this, so it stays null unless the sender assigns it after
	/// construction.
	/// </summary>
	public CharacterControl playerControl;

    public CharacterEnterGroundEvent(Ground ground):base("CHARACTER_ENTER_GROUND_EVT")
    {
		this.ground = ground;
	}
}
public class CharacterFlyByItemEvent : GameEvent
{
	public const string Name = "CHARACTER_USE_FLY_EVT";
	
	public CharacterFlyByItemEvent() : base("CHARACTER_USE_FLY_EVT")
	{
	}
}
public class CharacterFlyByPetEvent : GameEvent
{
	public const string Name = "CHARACTER_FLY_BY_PET_EVT";
	public float duration;

	/// <summary>
	/// Duration defaults to 5 when the caller leaves it out.
	/// </summary>
	public CharacterFlyByPetEvent(float duration = 5) : base("CHARACTER_FLY_BY_PET_EVT")
	{
		this.duration = duration;
	}
}
public class CharacterGetHurtEvent : GameEvent
{
	public const string Name = "CHARACTER_GET_HURT_EVT";
	
	public float damage;
	public bool shakeCamera;

	/// <summary>
	/// The camera shakes unless the caller passes false.
	/// </summary>
	public CharacterGetHurtEvent(float damage, bool shakeCamera = true) : base("CHARACTER_GET_HURT_EVT")
	{
		this.damage = damage;
		this.shakeCamera = shakeCamera;
	}
}
public class CharacterGetObstacleEvent : GameEvent
{
	public const string Name = "CHARACTER_GET_OBSTACLE_EVT";
	public ObstacleComponent obstacleComp;
	public CharacterControl playerControl;

	public CharacterGetObstacleEvent(ObstacleComponent obstacleComp, CharacterControl playerControl) : base("CHARACTER_GET_OBSTACLE_EVT")
	{
		this.obstacleComp = obstacleComp;
		this.playerControl = playerControl;
	}
}
public class CharacterGetPropEvent : GameEvent
{
	public const string Name = "CHARACTER_GET_PROP_EVT";
	
	public CharacterControl characterCtrl;
	public PropSpawnType propType;
	public float duration;

	/// <summary>
	/// Duration defaults to 0 when the prop needs none.
	/// </summary>
	public CharacterGetPropEvent(CharacterControl characterCtrl, PropSpawnType propType, float duration = 0) : base("CHARACTER_GET_PROP_EVT")
	{
		this.characterCtrl = characterCtrl;
		this.propType = propType;
		this.duration = duration;
	}
}
public class CharacterGrowUpEvent : GameEvent
{
	public const string Name = "CHARACTER_GROW_UP_EVT";
	
	public float duration;

	public CharacterGrowUpEvent(float duration) : base("CHARACTER_GROW_UP_EVT")
	{
		this.duration = duration;
	}
}
public class CharacterHitEvent : GameEvent
{
	public const string Name = "Character_Hit_Event";
	public CharacterControl characterCtrl;

	public CharacterHitEvent(CharacterControl characterCtrl) : base("Character_Hit_Event")
	{
		this.characterCtrl = characterCtrl;
	}
}
public class CharacterHitPetBossEvent : GameEvent
{
	public const string Name = "CharacterHitPetBossEvent";
	public CharacterControl characterCtrl;

	public CharacterHitPetBossEvent(CharacterControl _characterCtrl)
		: base("CharacterHitPetBossEvent")
	{
		this.characterCtrl = _characterCtrl;
	}
}
public class CharacterResurrectionEvent : GameEvent
{
	public const string Name = "CHARACTER_RESURRECTION_EVT";
	
	public CharacterResurrectionEvent() : base("CHARACTER_RESURRECTION_EVT")
	{
	}
}
public class CharacterStateChangeEvent : GameEvent
{
	public const string Name = "CHARACTER_STATE_CHANGE_EVT";
	
	public CharacterStateType characterStateType;
	public CharacterControl playerControl;

    public CharacterStateChangeEvent(CharacterStateType type, CharacterControl playerControl):base("CHARACTER_STATE_CHANGE_EVT")
	{
		this.characterStateType = type;
		this.playerControl = playerControl;
	}
}
public class CharacterUseMagnetEvent : GameEvent
{
	public const string Name = "CHARACTER_US_MANET_EVT";
	public float duration;
	
	/// <summary>
	/// Duration defaults to 10 when the caller leaves it out.
	/// </summary>
	public CharacterUseMagnetEvent(float duration = 10) : base("CHARACTER_US_MANET_EVT")
	{
		this.duration = duration;
	}
}
/// <summary>
/// Carries an amount by which to reduce a distance value.
/// </summary>
public class DecreaseNPCDistanceEvent : GameEvent
{
	public const string Name = "DECREASE_NPC_DISTANCE_EVT";
	public float descreaseDis;
	
	public DecreaseNPCDistanceEvent(float descreaseDis) : base("DECREASE_NPC_DISTANCE_EVT")
	{
		this.descreaseDis = descreaseDis;
	}
}
public class ModelLevelCompleteEvent : GameEvent
{
	public const string Name = "MODEL_LEVEL_COMPLETE_EVT";
	
	public ModelLevelCompleteEvent() : base("MODEL_LEVEL_COMPLETE_EVT")
	{
	}
}

/// <summary>
/// The key constant here is lowercase name, unlike the Name used by the other event classes, so
/// code that refers to it must use that spelling.
/// </summary>
class MonsterDieEvent : GameEvent
{
	public const string name = "MONSTER_DIE_EVENT";

	public MonsterControl monsterCtrl;
	public ObstacleComponent obstacleComp;
	/// <summary>
	/// Neither constructor sets this, so it holds the enum's default value unless it is assigned
	/// after construction.
	/// </summary>
	public StatisticsType type;

	/// <summary>
	/// Sets only monsterCtrl, so obstacleComp stays null.
	/// </summary>
	public MonsterDieEvent(MonsterControl monsterCtrl) : base("MONSTER_DIE_EVENT")
	{
		this.monsterCtrl = monsterCtrl;
	}

	/// <summary>
	/// Sets only obstacleComp, so monsterCtrl stays null. Handlers need to check which of the two
	/// is present.
	/// </summary>
	public MonsterDieEvent(ObstacleComponent obstacleComp) : base("MONSTER_DIE_EVENT")
	{
		this.obstacleComp = obstacleComp;
	}
}
/// <summary>
/// The field layout matches UsePlayerSkillEvent exactly, so the two are told apart only by their
/// key. Duration defaults to 0.
/// </summary>
public class UsePetSkillEvent : GameEvent
{
	public const string Name = "USE_PET_SKILL_EVT";
	
	public SkillType skillType;
	public float duration;

    public UsePetSkillEvent(SkillType skillType, float duration = 0) : base("USE_PET_SKILL_EVT")
	{
		this.skillType = skillType;
		this.duration = duration;
	}
}
public class UsePlayerSkillEvent : GameEvent
{
	public const string Name = "USE_PLAYER_SKILL_EVT";
	
	public SkillType skillType;
	public float duration;
	
	public UsePlayerSkillEvent(SkillType skillType, float duration = 0) : base("USE_PLAYER_SKILL_EVT")
	{
		this.skillType = skillType;
		this.duration = duration;
	}
}
