/*
 * Global holder for the player transform, shared through a static field.
 */
using UnityEngine;

public class GameData {

	public static Transform playerTrans;

}
