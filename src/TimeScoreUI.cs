using UnityEngine;

public class TimeScoreUI : MonoBehaviour
{
	/// <summary>
	/// Level and zKill are static, so they carry over between scene loads and are not reset by
	/// Start.
	/// </summary>
	public static int Level = 1;
	public static int zKill = 10;

	//Our custom skin
	public GUISkin customSkin;
	
	//Our global scores that we add points to
	public static int int_currentScore;
	public static int int_peopleScore;
	
	//How many seconds before we cap out our time bonus
	public float timeBonusLimit = 90;
	
	private float f_startTime;
	private float f_currentTime;
	private float f_newTime;
	
	//Time/Score multiplier
	private int int_scoreTime = 10;
	
	public void Start ()
	{
		//Set all our variables
		int_currentScore = 0;
		int_peopleScore = 0;
		f_newTime = 0;
		//Here we set our start time
		f_startTime = Time.timeSinceLevelLoad;
		f_currentTime = 0;
	
		
	}

	public void Update ()
	{
		//As the level runs calculate the time elapsed
		//Check to see if the gameover flag is set
		if(!StaticVars.b_isGameOver)
		{
			f_currentTime = Time.timeSinceLevelLoad;
		
			// Elapsed time is measured from Start, so a level loaded before this component started
			// still reads zero at first.
			f_newTime = f_currentTime-f_startTime;
			//If it goes below 0 make it 0
			if(f_newTime <= 0)
			{
				f_newTime = 0;
			}
			// zKill counts down from 10 on the first level; each time it reaches zero the level
			// rises and the next quota is 20.
			if(zKill <= 0)
			{
				Level ++;
				zKill = 20;
			}
			
		}
		
	}

	//OnGUI is called for rendering and handling GUI events.
	public void OnGUI ()
	{
		//Set the skin to our custom one
		GUI.skin = customSkin;
		
		//Draw our boxes
		GUI.Box (new Rect(Screen.width-270,5,160,25),"");
		GUI.Label (new Rect (Screen.width-260, 5, 70, 25),"LV: " + Level);
		GUI.Label (new Rect (Screen.width-160, 5, 70, 25),"게임시간: " + (int)f_newTime);
		GUI.Box (new Rect(Screen.width-270,35,120,25),"");
		GUI.Label (new Rect (Screen.width-260, 35, 90, 25),"사람수: " + int_peopleScore);
		GUI.Box (new Rect(Screen.width-150,35,140,25),"");
		GUI.Label (new Rect (Screen.width-140, 35, 90, 25),"좀비킬: " + zKill);
		
	}

}
