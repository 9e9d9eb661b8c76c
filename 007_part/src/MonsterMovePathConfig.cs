/*
 * Holds the movement path settings for monsters spawned at this point, and MonsterGenerator copies
 * each attribute present into the new monster's idle-move component. In the editor, only while not
 * playing, OnDrawGizmos draws the path for the 两点移动, 曲线移动 and 圆形移动 types.
 */
using UnityEngine;

public class MonsterMovePathConfig : MonoBehaviour {
	
	public ObstacleMoveType  type;
	// 两点移动路径属性
	[HideInInspector]
	public MoveObstacleAttribute moveObstacleAttribute;
	
	// 波浪移动路径属性
	[HideInInspector]
	public WaveObstacleAttribute waveObstacleAttribute;
	
	// 曲线移动路径属性
	[HideInInspector]
	public SplineObstacleAttribute splineObstacleAttribute;

    //向前移动路径属性
    public MoveToTargetAttribute move2TargetAttribute;

    [HideInInspector]
    public CircleAttribute circleAttribute;
	
	// 编辑器里面绘制怪物移动轨迹
	public void OnDrawGizmos()
	{
		if(Application.isPlaying)
			return;
		if(type == ObstacleMoveType.两点移动 && moveObstacleAttribute != null)
		{
			moveObstacleAttribute.DrawGizmos(gameObject.transform);
		}
		else if(type == ObstacleMoveType.曲线移动)
		{
			splineObstacleAttribute.DrawGizmos(gameObject.transform);
		}
        else if (type == ObstacleMoveType.圆形移动)
        {
            circleAttribute.DrawGizmos(gameObject.transform);
        }
	}
}
