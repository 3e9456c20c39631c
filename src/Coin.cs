using UnityEngine;
using System.Collections;

/**
	@file	Coin.cs
	@brief 코인에 관한 코드
*/

public class Coin : MonoBehaviour {
	private bool 	CoinOn;
	public AudioClip sudGet;	///<사운드
	
	private int		Money = 1;
	private float 	Delay = 20.0f;
	
	/**
		@fn Start()
		@brief
	*/
	void Start () {
		
	}	//Start()
	
	//============================================================================
	//
	//	코인이 회전하고, 시간이 지나면 제거된다.
	//
	//============================================================================
	/**
		@fn Update()
		@brief
	*/
	void Update () {
		if(!CoinOn) {
			// Turns a fixed number of degrees each frame, so spin speed follows frame rate. It
			// spins four times faster once collected.
			transform.Rotate(new Vector3(0, 5, 0), Space.Self);
		}
		else {
			transform.Rotate(new Vector3(0, 20, 0), Space.Self);
		}
		
		// Counts down per frame, not per second: 20 / 0.1 = 200 frames, about 3.3 s at 60 fps.
		Delay -= 0.1f;
		
		if(Delay <= 0) {
			Destroy(gameObject);
		}
	}	//Update()
	
	//============================================================================
	//	
	//	코인먹기
	//
	//============================================================================
	/**
		@fn OnCollisionEnter()
		@brief	
		
		@param	collision	충돌한 오브젝트
	*/
	void OnCollisionEnter(Collision collision) {
		// Only objects tagged "Bullet" collect the coin.
		if(collision.transform.tag == "Bullet") {
			StartCoroutine("CoinGet");
		}
	}	//OnCollisionEnter()
	
	//============================================================================
	//
	//	코인먹기코루틴
	//
	//============================================================================
	/**
		@fn CoinGet()
		@brief	코인먹기
		
		@return	0.1초 깜빡후, 0.5초후 제거
	*/
	IEnumerator CoinGet() {
		CoinOn = true;
		AudioSource.PlayClipAtPoint(sudGet, transform.position);
		
		gameObject.renderer.material.color = Color.grey;
		yield return new WaitForSeconds(0.1f);
		gameObject.renderer.material.color = Color.white;
		// The coin is removed 0.6 s after being hit, unless the frame countdown removes it sooner.
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}	//CoinGet()
	
}	//class Coin 
