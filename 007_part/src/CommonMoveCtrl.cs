/*
 * Drives a character to keep pace with the player. Each running frame it advances a timer, reads a
 * target gap from the curve, and sets the character's speed to the player's speed plus a
 * correction proportional to the gap error along the player's forward axis. Init runs on each
 * enable, caches the player transform and restarts the curve timer.
 */
using UnityEngine;

public class CommonMoveCtrl : CharacterControl
{
	protected float disTime = 0;

    public float normalDistance = 20;

    public float adjustSpeed = 1;

    public AnimationCurve distanceCurve;

    private float speed;

    private Transform playerTrans;

    public void OnEnable()
    {
        Init();
    }

    public override void Init()
    {
        base.Init();

        playerTrans = PlayerControl.Instance.trans;

        disTime = 0;
    }

    public void Update()
    {
        OnUpdate();
    }

    public virtual void OnUpdate()
    {
        if (Master.IsGameRun)
        {
            if (adjustSpeed > 0)
            {
                disTime += Time.deltaTime;

                normalDistance = distanceCurve.Evaluate(disTime);

                UpdateMove(normalDistance, 1.0f);
            }
        }
    }

    public override void UpdateLate()
    {
        if (Master.GameState == GameState.Running || Master.GameState == GameState.LevelComplete)
        {
            if (characterState != null)
            {
                characterState.UpdateLate();
            }
        }
    }

	//===================================辅助方法
	/// <summary>
	/// 通过与玩家之间的距离设置角色的速度后移动
	/// </summary>
	/// <param name="distance">追踪距离</param>
    protected void UpdateMove(float distance, float multi = 1.0f)
    {
        if (characterState != null)
        {
            // Example: with an actual gap of 25, a target of 20 and adjustSpeed 1, this gives +5;
            // when isReverse matches the player's, it becomes -5, so a character ahead slows down
            // to close in.
            float distanceSpeed = (AxesDistance(playerTrans, trans) - distance) * adjustSpeed * multi;

            distanceSpeed = character.isReverse == PlayerControl.Instance.character.isReverse ? -distanceSpeed : distanceSpeed;

            //距离调整角色速度（当前速度和玩家速度保持一致）
            currentSpeed = distanceSpeed + (PlayerControl.Instance.currentSpeed);

            characterState.speed = currentSpeed;

            characterState.Move();
        }
    }

    private float AxesDistance(Transform player, Transform self)
    {
        // Signed gap, positive when this character is ahead along the player's forward direction
        // and negative when behind.
        return Vector3.Dot(self.position - player.position, player.forward.normalized);
    }
}
