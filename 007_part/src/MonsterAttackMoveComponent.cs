/*
 * Chase mover whose Inited clears needActive on its move and spline obstacle attributes when they
 * are set.
 */
using UnityEngine;

public class MonsterAttackMoveComponent : ObstacleMoveComponent {
	public override void Inited() {
		if (moveObstacleAttribute != null) moveObstacleAttribute.needActive = false;
		if (splineObstacleAttribute != null) splineObstacleAttribute.needActive = false;
	}
}
