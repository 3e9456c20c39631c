using UnityEngine;

/**
	@file	Bullet.cs
	@brief 총알
*/

public class Bullet : MonoBehaviour {
	/// <summary>
	/// Spawned at the impact point, turned so its up axis follows the surface normal.
	/// </summary>
	public GameObject explosionParticle;						///<총알파티클효과
	
	//============================================================================
	//
	// 총알을 발사한 후 폭발 
	//
	//============================================================================
	/**
		@fn Start()
		@brief
	*/
	void Start () {
		//1.5초후 죽는다(총알이 벽에 충돌하지 않으면 계속적으로 존재하기때문에....)
		Invoke("KillObject", 1.5f);
	}	//Start()
	
	//============================================================================
	//
	// 충돌하면 폭발 후 삭제..
	//
	//============================================================================
	/**
		@fn OnCollisionEnter()
		@brief
		
		@param	others	충돌한 오브젝트
	*/
	void OnCollisionEnter(Collision others) {
		ContactPoint contact = others.contacts[0];
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
		Instantiate(explosionParticle, contact.point, rot);
		
		// Whichever comes first, a hit or the 1.5 s timer, removes the bullet.
		KillObject();
	}	//OnCollisionEnter()
	
	//============================================================================
	//
	// 총알 삭제 
	//
	//============================================================================
	/**
		@fn KillObject()
		@brief
	*/
	void KillObject() {
		// After a hit the object is already gone, so the timer call never runs.
		Destroy(gameObject);
	}	//KillObject()
	
}	//class Bullet
