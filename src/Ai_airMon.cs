/*
 * Drives one flying enemy: it spawns at a random spot, flies to a random mid point, then keeps
 * alternating between new random mid and end points until bullets kill it. zombieState holds the
 * current behaviour, and ZombieSwitch turns it into an animation or a coroutine; each coroutine
 * sets the state back to Walk and calls ZombieSwitch again when it ends. Update moves the enemy
 * only while the state is Walk and health is above zero, and MovePl decides which target it is
 * flying to. Start reads the GameManager object that Awake looks up, so Awake must run first.
 */
using UnityEngine;
using System.Collections;

public class Ai_airMon : MonoBehaviour {
	
	private enum State
	{
		Idle, 			// 시작 좀비 ILDE 상태, 나머지는 WALK 상태
		Walk,			// 나머지 좀비 WALK상태 
		Attack,			// 가까이 접근시 ATTACK상태
		AttackShot,		//  플레이어를 공격
		Damige, 		// 데미지 입는 상태 
		HeadDamige,		// 머리 데미지 
		Dead			// 죽은 상태 	 
	}
	
	private State zombieState = State.Walk;	// 현재 상태 
		
	private float MoveSpeed = 2.0f;
	private float RotationSpeed = 2.0f;
	
	public GameObject Coin;
	
	private int bulletDamige;
	
	private int zombieHealth = 60;
	
	private Vector3 pointMid; // 이동 포인트 
	private Vector3 pointEnd; // 종료 포인트 
	
	private bool MovePl = false;
	private bool shotAtt = false;  // 슈터 공격
	
	GameObject WayPoint_GameManager;
	
	public GameObject ManMapping;
	public BoxCollider _collider;
	
	int ran; // 좀비 행동 처리
	int ranAni; // 좀비 ILDE 애니매이션 처리 
	

	public Animation _animation;
	public AnimationClip idle_01Ani;
	public AnimationClip idle_02Ani; 
	public AnimationClip walk_01Ani;
	public AnimationClip runAnimation; //walk_02
	
	public AnimationClip shotAni; 
	public AnimationClip attk_01Ani; 
	public AnimationClip dmgAni_1;
	public AnimationClip die_01Ani;
	
	public GameObject ipt_Dmg1;

	public GameObject ipt_Dmg2;
	
	
	public AudioClip sudFire;
	public AudioClip sudDmg1, sudDmg2;
	
	// Use this for initialization
	void Awake () {
		// Integer Random.Range excludes its upper bound, so ran is 1 to 9; ZomWalk uses the slow
		// walk for 1 to 5 and the run for 6 to 9.
		ran = Random.Range(1, 10);
		// Gives 1 to 5; ZomIdle picks idle_01 for 1 to 3 and idle_02 for 4 or 5.
		ranAni = Random.Range(1, 6); 
		
		// X and Z use the integer overload, so X is a whole number from -3 to 2 and Z from 6 to
		// 19; Y is a float from 2.5 to 3.5.
		float _positionX = Random.Range(-3, 3);
		float _positionY = Random.Range(2.5f, 3.5f);
		float _positionZ = Random.Range(6, 20);
		
		// The enemy starts 15 units past its mid point along z. For example, Z = 10 spawns it at z
		// 25, with the mid point at 10 and the end point at 7.
		transform.position = new Vector3(_positionX, _positionY, _positionZ + 15f);  //z 축 +로 이동하는 놈 
		pointMid = new Vector3(_positionX, _positionY, _positionZ);
		pointEnd = new Vector3(_positionX, _positionY, _positionZ - 3f);
		
		// Movement and turn speed both equal the spawn height, so they fall between 2.5 and 3.5
		// until ZomWalk picks the run.
		MoveSpeed = _positionY;
		RotationSpeed = _positionY;
		
		WayPoint_GameManager = GameObject.Find("GameManager");
		
		} 
	
	// Use this for initialization
	void Start () {
		bulletDamige = WayPoint_GameManager.GetComponent<GameManager>().GM_bulletDamige;
		zombieState = State.Walk; // 좀비가 처음 스폰될때 WALK, IDLE 설정 
		
		ZombieSwitch ();
		
		
	}
	
	/// <summary>
	/// Walk starts no coroutine; it only sets the animation, and Update does the moving for as long
	/// as the state stays Walk.
	/// </summary>
	void ZombieSwitch(){ // 좀비의 행동을 정의 
		switch(zombieState){
			case State.Idle:		 // 처음 좀비 
				StartCoroutine("ZomIdle");
			break;
			
			case State.Walk:        // 기본 좀비 , 이동 
				ZomWalk();
			break;
			
			case State.Attack:		// 가까이 접근시 공격 
				StartCoroutine("ZomAttack");
			break;
			
			case State.AttackShot:	// 슈터 공격	
				StartCoroutine("AttackShot");
			break;
			
			case State.Damige:		// 미사일이나 데미지 입었을때 	
				StartCoroutine("dmg_Body");
			break;
			
			case State.HeadDamige:	// 머리 데미지   	
				StartCoroutine("dmg_h");
			break;
			
			case State.Dead:		// 좀비 삭제 	
				StartCoroutine("ZomDead");
			break;	
		}
	}
	
	IEnumerator ZomIdle(){ // 기본 동작 상태 
		
		if(ranAni <= 3){
			_animation[idle_01Ani.name].wrapMode = WrapMode.Loop;
			_animation.Play(idle_01Ani.name);
			// The idle plays for two clip lengths before the enemy starts walking.
			yield return new WaitForSeconds(idle_01Ani.length * 2);
		}else{
			_animation[idle_02Ani.name].wrapMode = WrapMode.Loop;
			_animation.Play(idle_02Ani.name);
			yield return new WaitForSeconds(idle_02Ani.length * 2);
		}
		zombieState = State.Walk;
		ZombieSwitch();
	}
	
	void ZomWalk(){
		if(ran <= 5){
			_animation[walk_01Ani.name].wrapMode = WrapMode.Loop;
			_animation.CrossFade(walk_01Ani.name, 0.2f);
		}
		else{
			_animation[runAnimation.name].wrapMode = WrapMode.Loop;
			_animation.CrossFade(runAnimation.name, 0.6f);
			// The run sets a fixed speed of 5, which replaces the height-based speed for good,
			// including the sinking speed after death.
			MoveSpeed = 5;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if((zombieState == State.Walk ) && (zombieHealth > 0)){  // d좀비 상태가 WALK일때, ATTACK시는 이동하지 못하게 
			if(MovePl==false)
				MoveMid();  // 좀비 이동 처리 
			else
				MovePlayer();  // 플레이어를 향하여 날라오는 스크립트 	 
		}
		// A dead enemy sinks straight down until ZomDead destroys it.
		if(zombieState == State.Dead){
			transform.Translate(Vector3.down * Time.smoothDeltaTime * MoveSpeed);
		}
	}
	
	void MoveMid(){
		// The Slerp factor depends on frame time, so the enemy turns a little each frame while it
		// moves along its own facing, which bends its path into a curve.
		transform.rotation = Quaternion.Slerp(
			transform.rotation,
			Quaternion.LookRotation(pointMid - transform.position),
			Time.smoothDeltaTime * RotationSpeed);
		
		transform.Translate(Vector3.forward * Time.smoothDeltaTime * MoveSpeed); 
		if ( Vector3.Distance(transform.position, pointMid) <= 1.0f ) {
			// Switching to AttackShot leaves the Walk state, so Update stops moving the enemy
			// until the shot coroutine ends.
			if(shotAtt){
				zombieState = State.AttackShot;  //플레이어를 향해 날아가서 공격하는 부분 
				ZombieSwitch();	
			}else{
				MovePl = true;
				float _positionX = Random.Range(-3, 3);
				float _positionY = Random.Range(2.5f, 3.5f);
				// The new end point is on the near side: Z from 6 to 14, minus 3, gives z from 3
				// to 11.
				float _positionZ = Random.Range(6, 15);
				pointEnd = new Vector3(_positionX, _positionY, _positionZ - 3f); //플레이어 쪽으로 이동 
			}
		}
		
	}
	
	void MovePlayer(){
		transform.rotation = Quaternion.Slerp(
				transform.rotation,
				Quaternion.LookRotation(pointEnd - transform.position),
				Time.smoothDeltaTime * RotationSpeed);
			
		transform.Translate(Vector3.forward * Time.smoothDeltaTime * MoveSpeed);
		if ( Vector3.Distance(transform.position, pointEnd) <= 1.0f ) {
			MovePl = false;
			// The next mid point covers a wider range than the spawn: X from -4 to 3, Y from 1.5
			// to 4.5, Z from 6 to 19.
			float _positionX = Random.Range(-4, 4);
			float _positionY = Random.Range(1.5f, 4.5f);
			float _positionZ = Random.Range(6, 20);
			pointMid = new Vector3(_positionX, _positionY, _positionZ);
		}
	}
	
	IEnumerator AttackShot(){
		// ClampForever holds the last frame of the shot pose during the wait.
		_animation[shotAni.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(shotAni.name);
		yield return new WaitForSeconds(shotAni.length);
		shotAtt = false;
		// After the shot, the enemy flies toward pointEnd and does not go back to the mid point
		// first.
		MovePl = true;
		zombieState = State.Walk;
		ZombieSwitch();
	}
	
	
	public void OnCollisionEnter(Collision collision) { // 총알과 닿을때 
		
		
		
		if(collision.transform.tag == "Bullet"){
			
			Vector3 zp = collision.transform.position;
			// The reaction only starts when health lands exactly on 80, 40 or 20. With damage 20,
			// health goes 60, 40 (reacts), 20 (reacts), 0 (dies); with damage 15 it goes 45, 30,
			// 15, 0 and never reacts before dying.
			zombieHealth -= bulletDamige;
			if((zombieHealth == 80) || (zombieHealth == 40 ) || (zombieHealth == 20)){
				
				zombieState = State.Damige;
				ZombieSwitch();
				Instantiate(ipt_Dmg1, zp, Quaternion.identity);
			}
			
			
			if(zombieHealth <= 0){
				// Destroying the collider stops later bullets from taking health again; the effect
				// appears where the bullet hit.
				transform.Translate(0f,0f, -1f);
				zombieState = State.Dead;
				ZombieSwitch();
				Destroy(transform.collider); // 충돌체 삭제 
				Instantiate(ipt_Dmg2, zp, Quaternion.identity);
			}
		}
	} 

	IEnumerator dmg_Body(){
		
		AudioSource.PlayClipAtPoint(sudDmg1, transform.position);
		transform.Translate(0f,0f, -1f);
		_animation[dmgAni_1.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(dmgAni_1.name);
		
		ManMapping.renderer.material.color = Color.red;
		// The red tint lasts one clip length, and Update does not move the enemy during that time.
		yield return new WaitForSeconds(dmgAni_1.length);
		ManMapping.renderer.material.color = Color.white;
		// If the enemy died during the reaction, the Dead state stays in place instead of going
		// back to Walk.
		if(zombieHealth > 0){
			zombieState = State.Walk;
			ZombieSwitch();
		}
	}

	
	IEnumerator ZomDead(){
		// Playing the death at half speed lets it fill more of the two-second wait.
		_animation[die_01Ani.name].speed = 0.5f;
		_animation[die_01Ani.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(die_01Ani.name);
		
		yield return new WaitForSeconds(2.0f);
		Destroy(transform.parent.gameObject);
		// Destroy takes effect at the end of the frame, so this message is still sent;
		// DontRequireReceiver avoids an error when GameManager has no ZomKill handler.
		WayPoint_GameManager.SendMessage("ZomKill",SendMessageOptions.DontRequireReceiver);
	}
	
	
		
}
