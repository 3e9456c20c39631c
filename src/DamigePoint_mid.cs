using UnityEngine;

/**
	@file	DamigePoint_mid.cs
	@brief 몬스터 몸쪽 데미지에 관한 코드
*/

public class DamigePoint_mid : MonoBehaviour {
	public GameObject	ipt_Dmg1;						///<impact
	public GameObject	ipt_Dmg2;						///<impact
	public GameObject	ipt_Dmg3;						///<impact
	private GameObject	ipt_Dmg;						///<impact
	public GameObject	ipt_PeDmg;						///<피맞는 impact
	
	
	public GameObject	mid_01;							///<몬스터
	private bool		damige;		//벽돌색
	private int			pointHealth = 100;
	public int			Dwhat = 1;						//몬스터를 쓰러지게 만드는 값							
	
	private float		delayTime = 1.7f;
		
	//============================================================================
	//	
	//	총알임팩트
	//
	//============================================================================
	/**
		@fn Awake()
		@brief
	*/
	void Awake() {
		// The integer upper bound is exclusive, so this picks 1–3. Each zone keeps one impact
		// effect for its whole life.
		int i = Random.Range(1, 4);
		
		switch (i) {
		case 1:
			ipt_Dmg = ipt_Dmg1;
			break;
		case 2:
			ipt_Dmg = ipt_Dmg2;
			break;
		case 3:
			ipt_Dmg = ipt_Dmg3;
			break;
		}
		//피가 튀기는...
		ipt_PeDmg = Resources.Load("Impect/impect_BulletBauns") as GameObject;
		
	}	//Awake()
	
	//============================================================================
	//
	//	총알임팩트
	//
	//============================================================================
	/**
		@fn ZomDamige()
		@brief
	*/
	void ZomDamige() {
		// 10 per hit from 100, so the tenth hit topples the zombie.
		pointHealth = pointHealth - 10;
		transform.renderer.material.color = new Vector4(1.0f, 0.3f, 0.3f, 1.0f);
		damige = true;
		if (pointHealth <= 0) {
			//무릎이 나가면 총을 쏴도 시체에 impect안나게 하기!
			mid_01.GetComponent<Ai_zombie_Mid>().dmg = true;
		
			//시체를 넘어뜨리게한다.
			Instantiate(ipt_Dmg, transform.position, Quaternion.identity);
			// Dwhat tells the zombie which fall to play. The zone is then destroyed so the body
			// takes no more hits here.
			mid_01.SendMessage("dmg_midPose", Dwhat, SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
		else {
			Instantiate(ipt_PeDmg, transform.position, Quaternion.identity);
		}
	}	//ZomDamige()
	
	//============================================================================
	//
	//	총알임팩트
	//
	//============================================================================
	/**
		@fn Update()
		@brief
	*/
	void Update () {
		//임팩트딜레이로 총을 쏜다하더라도 금방색이 돌아온다.
		if (damige) {
			// The first colour reset comes 1.7 s after the first hit, later ones every 1.2 s. A
			// new hit does not restart the timer, so the red can clear soon after it.
			delayTime -= Time.deltaTime;
			if (delayTime < 0.0f) {
				transform.renderer.material.color = new Vector4(0.8f, 0.8f, 0.37f, 1.0f);
				damige = false;
				delayTime = 1.2f;
			}	//if
		}	//if
	}	//Update()
	
}	//class DamigePoint_mid
