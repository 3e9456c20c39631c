using UnityEngine;

/**
	@file DamigePoint_Head.cs
	@brief 몬스터 머리쪽 데미지에 관한 코드
*/

public class DamigePoint_Head : MonoBehaviour {
	public GameObject	Ai_zombie;						///<맞을 몬스터
	public GameObject	ipt_Dmg1;						///<impact
	
	//============================================================================
	//	
	// sendMessage를 통해 Damige
	//
	//============================================================================
	/**
		@fn ZomDamige()
		@brief
	*/
	void ZomDamige() {
		//몬스터에게 데미지 sendMessage
		Ai_zombie.SendMessage("DamigeHead", SendMessageOptions.DontRequireReceiver);
		// DontRequireReceiver means no error is raised if the zombie has no DamigeHead. The impact
		// appears at this hit zone.
		Instantiate(ipt_Dmg1, transform.position, Quaternion.identity);
	}	//ZomDamige()
		
}	//class DamigePoint_Head
