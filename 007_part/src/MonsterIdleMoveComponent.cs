/*
 * Declares the monster idle-move component, adding no members to ObstacleMoveComponent.
 */
using UnityEngine;

public class MonsterIdleMoveComponent : ObstacleMoveComponent {

}
