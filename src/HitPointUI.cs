/*
 * Awake sets its index to 1 and its HP percent to -0.1, caches TimeScoreUI from the same object,
 * and resets StaticVars.b_isGameOver to false. OnGUI draws nothing.
 */
using UnityEngine;

public class HitPointUI : MonoBehaviour {

	public Camera player;
	public Texture2D frameTexture;
	public Texture2D hpTexture;
	public Texture2D aiTexture;
	public Texture2D textHpTexture;
	public Texture2D textAiTexture;
	
	public GUISkin customSkin;
	int int_index;
	int int_range;
	float f_curHpPercent;
	TimeScoreUI obj_timeScoreUI;
    

	public void Awake()
	{
		int_index = 1;
		f_curHpPercent = -0.1f;
		obj_timeScoreUI = GetComponent<TimeScoreUI>();
		StaticVars.b_isGameOver = false;
	}
	
	public void OnGUI() {

    }
	
	public void CheckAIHit() {
        bool b = true;
	}
}
