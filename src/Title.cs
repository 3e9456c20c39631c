/*
 * Runs the title screen. Awake restores saved stage progress from PlayerPrefs, then picks and
 * stores a random weapon. Start plays that weapon's shooting pose and then its idle pose. Each
 * left click first raycasts for stage or next-page buttons and then loads Stage_A, and Escape
 * quits.
 */
using UnityEngine;
using System.Collections;
using System;

public class Title : MonoBehaviour
{
	public GUISkin skin;
	
	//타이틀 이미지
	public GameObject titleImage, coconutImage;
	
	//코브라 애니메이션 애니메이션 없는애니메이션 슈팅포즈
	public Animation CobraAni;
	public AnimationClip Idle;
	
	public GameObject objWeapon1;
	public GameObject objWeapon2;
	public GameObject objWeapon3;
	
	public AnimationClip shotPose_Weapon1;
	public AnimationClip shotPose_Weapon2;
	public AnimationClip shotPose_Weapon3;
	public AnimationClip idle_Weapon1;
	public AnimationClip idle_Weapon2;
	public AnimationClip idle_Weapon3;
	
	//스테이지 선택 UI표시 컨트롤 
	public GameObject stageSelect;
	Vector2 scrollPosition;
	float wightSt;
	float hightSt;
	public static int HightStage = 1;
	public static int currentStage = 1;
	public static int currentGun = 1;

	public Texture StageNonImage;
	public Texture StageImage;
	float widthCnt;
	float hightCnt;
	public Transform nextButton;

	bool moveOn;
	int savePage = 1;
	
	void Awake ()
	{
		// Each key falls back to 1 when it has not been saved yet.
		HightStage = PlayerPrefs.GetInt ("HightStage", 1);
		currentStage = PlayerPrefs.GetInt ("currentStage", 1);
		currentGun = PlayerPrefs.GetInt ("currentGun", 1);
		// The integer Range gives 1 to 9. Values 1 to 3 select weapon 2 and the rest select weapon
		// 1, so the saved gun is always replaced and 3 is never picked.
		int temCurGun = UnityEngine.Random.Range (1, 10);
		
		if (temCurGun < 4) {
			currentGun = 2;
		} else {
			currentGun = 1;
		}
		PlayerPrefs.SetInt ("currentGun", currentGun);

		// The screen size is read only once, at Awake.
		widthCnt = Screen.width;
		hightCnt = Screen.height;
		stageClickAwake();
	}
	
	// Use this for initialization
	void Start ()
	{		
		StartCoroutine ("poseAni");
	}

	IEnumerator poseAni ()
	{
		switch (currentGun) {
		case 1 :
			objWeapon1.SetActive (true);
			objWeapon2.SetActive (false);
			// Blends into the shooting pose over 0.3 seconds, waits for the clip's length, then
			// blends into the matching idle.
			CobraAni.CrossFade (shotPose_Weapon1.name, 0.3f);
			yield return new WaitForSeconds (shotPose_Weapon1.length);
			CobraAni.CrossFade (idle_Weapon1.name, 0.3f);
			break;
		case 2 :
			objWeapon1.SetActive (false);
			objWeapon2.SetActive (true);
			CobraAni.CrossFade (shotPose_Weapon2.name, 0.3f);
			yield return new WaitForSeconds (shotPose_Weapon2.length);
			CobraAni.CrossFade (idle_Weapon2.name, 0.3f);
			break;
		case 3 :
			// Weapon 3 ends at once, leaving the weapon objects and the animation as they are.
			yield break;

		}
	}
	
	void WindowFunc (int winID)
	{
	}
	
	void OnGUI ()
	{
		GUI.skin = skin;
	}
	
	void stageClickAwake ()
	{
		savePage = PlayerPrefs.GetInt ("savePage", 1);

		ChangImage ();
		moveOn = true;
	}
	
	void Update ()
	{
		//좌측마우스 누르면
		if (Input.GetButtonDown("Fire1")) {
			// Stage_A loads on every click, whether or not anything was hit. Check runs first, so
			// a stage button that was hit still gets its message.
			Check ();
			Application.LoadLevel ("Stage_A");
			
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		
	}
	
	void Check ()
	{
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		// Only the first collider hit is examined, at any distance.
		if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
			//첫번째로 맞은 것의 태크
			string _tag = hit.transform.tag;
			if (_tag == "SelectStage") {
				// DontRequireReceiver keeps the call from raising an error when the hit object has
				// no ClickButton method.
				hit.transform.SendMessage ("ClickButton", SendMessageOptions.DontRequireReceiver);
			}
			if (_tag == "NextButton") {
				// savePage moves forward one page in memory only.
				savePage++;
				StartCoroutine (AniButton ());
				moveOn = true;
			}
		}
	}
	
	void ChangImage ()
	{
	}
	
	IEnumerator AniButton ()
	{
		yield return new WaitForSeconds (3.6f);
	}
}
