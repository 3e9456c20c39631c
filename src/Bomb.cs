using UnityEngine;

/**
	@file	Bomb.cs
	@brief 폭탄에 관한 코드
*/

public class Bomb : MonoBehaviour {
	public GameObject	explosionParticle;						///<폭탄파티클효과	
	/// <summary>
	/// Played at the bomb's position when it bursts.
	/// </summary>
	public AudioClip	sudBomb;								///<폭발사운드
	
	/// <summary>
	/// Pushed objects feel less force the farther they are from the centre, and none beyond this
	/// radius.
	/// </summary>
	public float explosionRadius = 50.0f;						///<폭발반경
	public float explosionForce = 1000.0f;						///<폭발시위력 (몬스터에 해당됨)
	public float timeOut = 3.0f;								///<시간제한
	public float	f_damage = 20;								///<폭탄데미지
	
	//============================================================================
	//
	//	데미지를 설정한다
	//
	//============================================================================
	/**
		@fn setDamage()
		@brief
		
		@param	_damage	데미지를 설정
	*/
	public void setDamage(float _damage) {
		f_damage = _damage;
	}	//setDamage()
	
	//============================================================================
	//
	//	데미지를 읽어온다
	//
	//============================================================================
	/**
		@fn getDamage()
		@brief
		
		@return	폭탄데미지
	*/	
	public float getDamage() {
		return f_damage;
	}	//getDamage()
	
	//============================================================================
	//
	// 폭탄을 던진 후 타임오버 폭탄 소멸(KillObject())
	//
	//============================================================================
	/**
		@fn Start()
		@brief
	*/
	public void Start (){
		// The bomb removes itself after timeOut seconds if it has not hit anything. If a collision
		// destroys it first, the pending Invoke does not run.
		Invoke("KillObject", timeOut);
	}	//Start()
	
	/**
		@fn Update()
		@brief
	*/
	void Update () {
	
	}	//Update()
	
	//============================================================================
	//
	//	충돌후 폭탄이 주변오브젝트를 밀어낸다
	//
	//============================================================================
	/**
		@fn OnCollisionEnter()
		@brief
	
		@param	others	부딪힌 오브젝트정보
	*/
	public void OnCollisionEnter(Collision others) {
		// Only the first contact is used. The effect's up axis is turned to the surface normal so
		// it faces away from the surface.
		ContactPoint contact = others.contacts[0];
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
		//폭발이펙트표시..
		Instantiate(explosionParticle, contact.point, rot);
		
		//효과음
		AudioSource.PlayClipAtPoint(sudBomb, transform.position);
		
		
		//폭발효과 설정
		Vector3 explosionPos = transform.position;								//폭발위치 
		
		//범주에 해당되는 모든 오브젝트(객체)를 배열에 저장
		Collider[] colliders = Physics.OverlapSphere(explosionPos, explosionRadius);
		
		//폭탄의 폭발로 인해 'Destructible' 태그를 가진 오브젝트를 밀어냄.
		foreach (Collider hit in colliders) {
			// Only colliders tagged "Destructible" that have a rigidbody are pushed. Anything else
			// in the sphere is left alone.
			if (hit.tag == "Destructible") {
				if (hit.rigidbody != null) {
					// Kinematic bodies ignore forces, so this must be cleared before the force is
					// added.
					hit.rigidbody.isKinematic = false;
					hit.rigidbody.AddExplosionForce(explosionForce, explosionPos, explosionRadius);
				}
			}
		}
				
		//오브젝트 소멸
		KillObject();
	}	//OnCollisionEnter()
	
	
	//============================================================================
	//
	// 폭탄오브젝트를 소멸한다
	//
	//============================================================================
	/**
		@fn KillObject()
		@brief
	*/
	public void KillObject () {
		// Child particles stop emitting and destroy themselves once spent. They are detached
		// before Destroy so they can fade out instead of vanishing with the bomb.
		ParticleEmitter emitter = GetComponentInChildren<ParticleEmitter>();
		
		//파티클 방출 중지
		if (emitter != null) {
			emitter.emit = false;
		}
		
		//판단착오와 코스트를 피하기 위해 자동파괴
		ParticleAnimator animator = GetComponentInChildren<ParticleAnimator>();
		if (animator != null) {
			animator.autodestruct = true;
		}
		
		//파티클 오브젝트 분리
		transform.DetachChildren();
		
		//자신 오브젝트 삭제
		Destroy(gameObject);
	}	//KillObject()
	
}	//class Bomb
