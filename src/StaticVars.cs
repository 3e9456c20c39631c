/*
 * Keeps a static game-over flag that any script can read without an instance.
 */
using UnityEngine;

public class StaticVars : MonoBehaviour {
	
	public static bool b_isGameOver = false;
}
