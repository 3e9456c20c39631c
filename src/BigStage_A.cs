using UnityEngine;
using System.Collections;

/**
	@file BigStage_A.cs
	@brief 큰 상자 스테이지에서 미니상자로 이동되는 코드
*/

public class BigStage_A : MonoBehaviour {
	/// <summary>
	/// Compared with the saved cleared-stage count to pick this button's state and image, and saved
	/// as "currentStage" when clicked.
	/// </summary>
	public int					buttonNum;
	public Texture2D			swOn;				///<textureGUI에 표기되는 텍스쳐.
	
	private bool				buttonOpen;			///<버튼활성여부체크.
	private int					clearlNum;			///<미니스테이지클리어여부체크.
	private int					clear_Big_A;		///<플레이어가 클리어한 큰상자의 숫자.
	
	//============================================================================
	//
	//	스테이지시작
	//
	//============================================================================
	/**
		@fn Start()
		@brief 버튼활성여부체크
	*/
	void Start () {
		//시작시 클리어한 스테이지번호를 불러옴
		clear_Big_A = PlayerPrefs.GetInt("HightStage", 1);		//if -> set 1
		// Read from a per-button key, so each button looks up its own "St_Mini" entry.
		clearlNum 	= PlayerPrefs.GetInt("St_Mini" + buttonNum, 0);		//if -> set 0
		
		//미니상자버튼이 7개씩, 2줄 총 14개
		//클리어해야 오픈
		if(buttonNum <= clear_Big_A) {
			// Only open buttons react in ClickButton. With no save, the cleared count defaults to
			// 1, so button 1 starts open.
			buttonOpen = true;
			//오픈상태에서 오픈애니메이션반복
			animation.Play("Ani_Open");
		}
		else {
			//미니버튼들을 때때로 웅직임(클리어되기 전까지..)
			float sWaiting = Random.Range(1.0f, 20.0f);
			// The random 1–20 s wait keeps locked buttons from all shaking together.
			StartCoroutine( ButtonShake(sWaiting) );
		}
		
		//stage별 clear상태에 따른 image변경
		ChangeImage ();
	}	//Start()
	
	
	//============================================================================
	//
	//	버튼쉐이크
	//
	//============================================================================
	/**
		@fn ButtonShake()
		@brief 버튼 쉐이크
		
		@param	sTime	흔들림시간
	*/
	IEnumerator ButtonShake(float sTime) {
		int i = 0;
		
		// Four shakes spaced by the same wait, e.g. sTime 5 shakes at 5, 10, 15 and 20 s.
		while(i < 4) {
			yield return new WaitForSeconds(sTime);
			animation.Play("Ani_Shake");	
			i++;
		}
		yield return null;
	}	//ButtonShake()
	
	
	//============================================================================
	//
	//	이미지변경
	//
	//============================================================================
	/**
		@fn ChangeImage()
		@brief stage별 clear상태에 따른 image변경
	*/
	void ChangeImage () {
		//Texture로 이미지변경
		if(buttonNum < clear_Big_A) {
			// Below the cleared count shows the cleared image, equal shows the playable image, and
			// above shows the locked image.
			renderer.material.mainTexture = Resources.Load("StageClearImage") as Texture2D;
		}
		else if(buttonNum == clear_Big_A) {
			renderer.material.mainTexture = Resources.Load("StageImage") as Texture2D;
		}
		else {
			renderer.material.mainTexture = Resources.Load("StageNonImage") as Texture2D;
		}
	}	//ChangeImage()
	
	
	//============================================================================
	//
	//	버튼을클릭하면...
	//
	//============================================================================
	/**
		@fn ClickButton()
		@brief
	*/
	void ClickButton() {
		//버튼이 Open 상태면 
		if(buttonOpen == true) {
			//저장페이지번호를 'savePage'에 저장			
			PlayerPrefs.SetInt("savePage", 1);
			
			//플레이할 스테이지번호를 저장
			PlayerPrefs.SetInt("currentStage", buttonNum);
			
			//인게임으로 이동
			Application.LoadLevel("Stage_A");
		}
	}	//ClickButton()
	
}	//class BigStage_A
