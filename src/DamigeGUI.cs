using UnityEngine;
using System.Collections;

/**
	@file	DamigeGUI.cs
	@brief	화면 데미지 효과와 카메라 shake에 관한 코드
*/

public class DamigeGUI : MonoBehaviour {
	private bool		bOn;								///<shake카메라 구동조건
	private float		timeBegin;							///<초기시간값
	private Vector3		posCamera;							///<카메라위치값
	private float		timeDuration = 0.6f;				///<카메라 shake시간
	
	
	//============================================================================
	//
	//	화면 Shake 
	//
	//============================================================================
	/**
		@fn Start()
		@brief
	*/
	void Start () {
		bOn = false;
	}	//Start()
	
	/**
		@fn Update()
		@brief
	*/
	void Update () {
		if(bOn) {		
			//스크린 shake효과
			float x, y, z;
			// Each frame adds a new offset of up to 0.02 to the current position, so the camera
			// drifts until it is reset.
			x = Random.Range(0.02f, -0.02f);
			y = Random.Range(0.02f, -0.02f);
			z = 0.0f;
			Camera.main.transform.position += new Vector3(x, y, z);
			
			//초기화
			if(Time.time - timeBegin > timeDuration) {
				bOn = false;
				// Puts back the position saved in TurnOn once 0.6 s have passed.
				Camera.main.transform.position = posCamera;
			}			
		}
	}	//Update()
	
	//============================================================================
	//
	//	카메라활성화설정
	//
	//============================================================================
	/**
		@fn TurnOn()
		@brief
	*/
	public void TurnOn() {
		// Calls during a shake are ignored. Otherwise the saved position would be an
		// already-shaken one and the camera would not return home.
		if(bOn == false) {
			bOn = true;
			timeBegin = Time.time;
			posCamera = Camera.main.transform.position;
		}
	}	//TurnOn()


	
	//============================================================================
	//
	//	화면을 투명하게 초기화
	//
	//============================================================================
	/**
		@fn Awake()
		@brief
	*/
	void Awake () {
		// Fully transparent until hit.
		transform.renderer.material.color = new Vector4(1, 1, 1, 0.0f);
	}	//Awake()
		
	//============================================================================
	//	
	//	화면 Damige 
	//
	//============================================================================
	/**
		@fn DamigeAction()
		@brief	화면 damige 
	*/
	public void DamigeAction() {
		// Each hit turns the overlay another 90° on z.
		transform.Rotate(0, 0, 90);
		TurnOn();
		
		StartCoroutine( "AlphaStart" );
	}	//DamigeAction()
	
	
	
	
	//============================================================================
	//
	//	damige 시스템코루틴 선언 
	//
	//============================================================================
	/**
		@fn AlphaStart()
		@brief
		
		@return	0.2초후 alpha블랜딩으로 fadeOut
	*/
	IEnumerator AlphaStart() {
		yield return new WaitForSeconds( 0.2f );
		
		// Drops 0.03 per fixed step: about 34 steps, roughly 0.67 s at a 0.02 s fixed step. The
		// last alpha written is about 0.01.
		float alphaT = 1.0f;
		
		while(alphaT >= 0.0f) {
			transform.renderer.material.color = new Vector4(1,1,1,alphaT);
			yield return new WaitForFixedUpdate();
			alphaT -= 0.03f;
		}
	}	//AlphaStart()
	
	
	
	//============================================================================
	//
	//	BlackWindow이펙트
	//
	//============================================================================
	/**
		@fn BlackWindow()
		@brief
	*/
	public void BlackWindow() {
		TurnOn();
	}	//BlackWindow()
	
}	//class DamigeGUI
