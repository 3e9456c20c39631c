/*
 * Runs a dog-type zombie through a randomized approach. Awake rolls its opening, skin, damage clip
 * and whether it stops to shoot. Start scales health by the GameManager's level and plays the
 * opening, and from then on ZombieSwitch dispatches on zombieState to the routine for each state.
 * While the state is Walk, Update steers the dog first to pointMid and then to pointEnd, where a
 * looping attack messages the GameManager. Bullet collisions lower health, trigger a hit reaction
 * at a few exact health values, and at zero or below start the death coroutine, which may drop a
 * coin, reports the kill and destroys the parent object.
 */
using UnityEngine;
using System.Collections;

public class Ai_zombie_Dog : MonoBehaviour {

	/// <summary>
	/// First waypoint, rolled in Awake with x from -3 to 2 and z from 6 to 9; coming within 1 unit
	/// of it ends the first leg.
	/// </summary>
	private Vector3 pointMid;
	/// <summary>
	/// Final point at z = 1 with x within ±0.3; coming within 0.5 units of it starts the attack.
	/// </summary>
	private Vector3 pointEnd;
	private GameObject	WayPoint_GameManager ;
	public GameObject Coin;
	
	private enum State
	{
		Opn,
		Idle,
		Walk ,
		Attack,
		AttackShot,
		Damige ,
		HeadDamige ,
		Dead
	}
	
	
	private float MoveSpeed = 2.5f;
	private float RotationSpeed = 3.0f;
	public float zombieHealth = 100;
	
	/// <summary>
	/// Update moves the dog only while this is Walk; every other state is entered by setting this
	/// field and then starting ZombieSwitch.
	/// </summary>
	private State zombieState ;
	private int bulletDamige ;
	/// <summary>
	/// False while heading to pointMid, true once heading to pointEnd; MoveMid or AttackShot sets
	/// it.
	/// </summary>
	private bool MovePl;
	
	/// <summary>
	/// Set in Awake only on a roll of 6 out of 1..6; when set, reaching pointMid plays the shot
	/// attack before the final leg.
	/// </summary>
	private bool shotAtt;
	/// <summary>
	/// Set on reaching pointEnd. It keeps ZomAttack looping, stops MovePlayer and blocks hit
	/// reactions until ZomDead clears it.
	/// </summary>
	private bool plyAtt;	
	private bool dmgPose;
	
	public int Dwhat;
	public GameObject ManMapping;
	
	void Awake () 
	{
		// The int Random.Range excludes its upper bound, so ran is 1..9 and ranAni is 1..3. ran
		// picks the opening (1-2, 3, 4-5 or none) and walk (1-3) versus run (4-9).
		ran = Random.Range(1,10);
		ranAni = Random.Range(1,4);
			
		int shotAni = Random.Range(1,7);
		
		// These use the int overload, so minMid is a whole number from -3 to 2 and maxMid from 6
		// to 9.
		float minMid = Random.Range(-3,3);
		float maxMid = Random.Range(6,10);
		
		float minEnd = Random.Range(-0.3f,0.3f);
		
		pointMid = new Vector3 (minMid, 0, maxMid);
		pointEnd = new Vector3 (minEnd, 0, 1);
		
		WayPoint_GameManager= GameObject.Find("GameManager");
		
		Coin = Resources.Load("prefab_Coin") as GameObject;
		
		ManMapping.renderer.material.mainTexture = 
			Resources.Load("zDog_0"+ranAni) as Texture2D;
				
		if(shotAni > 5 )
		{
			shotAtt = true;
		}
		
		switch (ranAni)
		{
			case 1:
				DMG=dmgAni_1;
			break;
			case 2:
				DMG=dmgAni_2;
			break;	
			case 3:
				DMG=dmgAni_3;
			break;		
			
		}
	}
	
	void Start(){
		
		// Start runs after Awake, so WayPoint_GameManager is already found here.
		bulletDamige = WayPoint_GameManager.GetComponent<GameManager>().GM_bulletDamige;
		
		float Level = WayPoint_GameManager.GetComponent<GameManager>().Level;
		
		// Health is scaled by level, e.g. 100 at level 1.5 becomes 150.
		zombieHealth = zombieHealth*Level;
			
		StartCoroutine("Opn");

		
	}
	
	IEnumerator Opn()
	{
		// ran 1-2 plays opn_02 and ran 3 plays opn_01, each held on its last frame for its length.
		// ran 4-5 loops an idle for one clip length, and ran 6-9 goes straight to walking.
		if(ran <= 2){
			_animation[opn_02Animation.name].wrapMode = WrapMode.ClampForever;
			_animation.Play(opn_02Animation.name);
			yield return new WaitForSeconds(opn_02Animation.length);
		}else if (ran == 3)
		{
			_animation[opn_01Animation.name].wrapMode = WrapMode.ClampForever;
			_animation.Play(opn_01Animation.name);
			yield return new WaitForSeconds(opn_01Animation.length);
		}
	
		if (ran == 4 || ran == 5)
		{
			switch (ranAni){
				case 1:
					IDLE=idle_01Ani;
				break;
				case 2:
					IDLE=idle_02Ani;
				break;	
				case 3:
					IDLE=idle_01Ani;
				break;		
			}
			
			_animation[IDLE.name].wrapMode = WrapMode.Loop;
			_animation.Play(IDLE.name);
			yield return new WaitForSeconds(IDLE.length);
		}
		
		// Walk must be set before ZombieSwitch, which reads zombieState only once, when it starts.
		zombieState = State.Walk;
		StartCoroutine("ZombieSwitch");
	}
	
	/// <summary>
	/// Dispatches once on the current state. Walk is handled synchronously because the actual
	/// movement happens in Update.
	/// </summary>
	IEnumerator ZombieSwitch()
	{		
		
		switch(zombieState)
		{
		case State.Idle:
			StartCoroutine("ZomIdle");
			break;
			
		case State.Walk:
			ZomWalk();
			break;
		case State.Attack:
			StartCoroutine("ZomAttack");
			break;
		case State.AttackShot:
			StartCoroutine("AttackShot");
			break;
		case State.Damige:
			StartCoroutine("dmg_Body");
			break;
		case State.HeadDamige:
			StartCoroutine("dmg_h");
			break;	
		case State.Dead:
			StartCoroutine("ZomDead");
			break;
		}
		yield return null;
	}
	
	IEnumerator ZomIdle()
	{
			switch (ranAni){
				case 1:
					IDLE=idle_01Ani;
				break;
				case 2:
					IDLE=idle_02Ani;
				break;	
				case 3:
					IDLE=idle_01Ani;
				break;		
			}

			_animation[IDLE.name].wrapMode = WrapMode.Loop;
			_animation.Play(IDLE.name);
			yield return new WaitForSeconds(IDLE.length);
		
	}
	
	/// <summary>
	/// Only chooses the clip and speed. ran 1-3 cross-fades the ranAni walk clip at the default
	/// speed of 2.5, while ran 4-9 runs at 7.
	/// </summary>
	void ZomWalk()
	{		
		if(zombieHealth > 0){
			if(ran <= 3){
				switch (ranAni){
					case 1:
						WALK=walk_01Ani;
					break;
					case 2:
						WALK=walk_02Ani;
					break;	
					case 3:
						WALK=walk_03Ani;
					break;		
				}
				
				_animation.CrossFade(WALK.name,0.2f);
				
			}else 
			{
				_animation.CrossFade(runAnimation.name,0.2f);
				MoveSpeed = 7;	
			}
		}
	}
	
	void Update () {
	
		// Movement stops as soon as another state is set, and also at health 1 or below.
		if (zombieState == State.Walk && zombieHealth > 1){
				if (!MovePl)
				{
					MoveMid();			
				}else
					{	
						MovePlayer();
					}
		}
	}
	
	void MoveMid()
	{
		if(zombieHealth > 0)
		{
			//좀비 회전
			transform.rotation = Quaternion.Slerp( transform.rotation, Quaternion.LookRotation(pointMid - transform.position), Time.smoothDeltaTime * RotationSpeed);
			//이동 
			transform.Translate (Vector3.forward * Time.smoothDeltaTime * MoveSpeed);
			
			// Within 1 unit, the dog either starts the shot attack, which leaves Walk so this
			// stops being called, or switches to the final leg.
			if (Vector3.Distance (transform.position, pointMid)<=1){
				if(shotAtt){
					zombieState = State.AttackShot;
					StartCoroutine("ZombieSwitch");
				}else 
				{
					MovePl = true;
				}	
			}
		}
	}
	
	void MovePlayer()
	{	
		if(!plyAtt && zombieHealth > 0){
				transform.rotation = Quaternion.Slerp( transform.rotation, Quaternion.LookRotation(pointEnd - transform.position), Time.smoothDeltaTime * RotationSpeed);			
				transform.Translate (Vector3.forward * Time.smoothDeltaTime * MoveSpeed);
				
				if (Vector3.Distance (transform.position, pointEnd)<=0.5){
						// Setting plyAtt immediately makes this branch, and so the attack
						// coroutine, start only once.
						plyAtt = true;
						zombieState = State.Attack;
						StartCoroutine("ZombieSwitch");
				}			
		}
	}
	
	IEnumerator AttackShot(){
		
		_animation[shotAni.name].wrapMode = WrapMode.Once;
		_animation.Play(shotAni.name);
		yield return new WaitForSeconds(shotAni.length);
		shotAtt = false;
		// Setting MovePl makes the walk resume toward pointEnd rather than pointMid.
		MovePl=true;
		if(zombieHealth > 1){
			zombieState = State.Walk;
			StartCoroutine("ZombieSwitch");
		}
	}
	
	IEnumerator ZomAttack()
	{		
		// The collider is enlarged for the attack phase to radius 1.5, centred 1.5 up.
		_collider.center = new Vector3(0,1.5f,-0.1f);
		_collider.radius = 1.5f;
		
		if(zombieHealth > 0){
			// Each pass sends Damige to the GameManager and waits one attack clip. The loop ends
			// only when ZomDead clears plyAtt, and health is not rechecked inside it.
			do{
				WayPoint_GameManager.SendMessage("Damige",SendMessageOptions.DontRequireReceiver);
				_animation.Play(attk_01Ani.name);
				yield return new WaitForSeconds(attk_01Ani.length);
			
			}while(plyAtt)	;
		}
	}
	
	public void OnCollisionEnter (Collision collision)
	{
		if(collision.transform.tag == "Bullet")
		{   
			// A hit reaction fires only when the new health lands exactly on a listed value. For
			// example, 100 health with damage 10 gives 90, then 80, and each reacts, while 70 does
			// not.
			zombieHealth -= bulletDamige;
			
			Vector3 SpawnPos = collision.transform.position;
		
			//various zombies damaged	
			
			if (zombieHealth == 90 || zombieHealth == 110 || zombieHealth == 65 || zombieHealth ==80 || 
			zombieHealth == 50 || zombieHealth == 40 || zombieHealth == 35 )
			{
				if(!plyAtt)
				{
					dmgPose=true;
					zombieState = State.Damige;
					StartCoroutine("ZombieSwitch");
					Instantiate(ipt_Dmg1, SpawnPos,Quaternion.identity);
				}
			}
			
			
			//sudden zombie dead	
			if (zombieHealth <= 0)
			{
				// The dog steps one unit back along its local z. Destroy takes effect at the end
				// of the frame and removes the collider, so later bullets no longer register.
				transform.Translate (0,0,-1);
				zombieState = State.Dead;
				StartCoroutine("ZombieSwitch");
				dmgPose=true;
				
				Destroy(transform.collider);
				Instantiate(ipt_Dmg2, SpawnPos,Quaternion.identity);	
			}
		}
	}
	
	void ZomDamige()
	{
		zombieHealth -= bulletDamige;
		 
		Vector3 SpawnPos = transform.position;
		SpawnPos.y += Random.Range(0.5f,0.9f);
		SpawnPos.z--;
		//sudden zombie dead	
		if (zombieHealth <= 0)
		{
			transform.Translate (0,0,-1);
			zombieState = State.Dead;
			StartCoroutine("ZombieSwitch");
			dmgPose=true;
			
			Destroy(transform.collider);
			Instantiate(ipt_Dmg2, SpawnPos,Quaternion.identity);	
		}//various zombies damaged	
		else if (zombieHealth == 90 || zombieHealth == 110 || zombieHealth == 65 
		|| zombieHealth == 50 || zombieHealth == 40 || zombieHealth == 35 )
			{
				if(!plyAtt)
				{
					dmgPose=true;
					zombieState = State.Damige;
					StartCoroutine("ZombieSwitch");
					Instantiate(ipt_Dmg1, SpawnPos,Quaternion.identity);
				}
			}else 
			{
				Instantiate (explosionParticle, SpawnPos,Quaternion.identity);
			}
		
	}
	
	public AnimationClip opn_01Animation;
	public AnimationClip opn_02Animation;
	
	public AnimationClip idle_01Ani;
	public AnimationClip idle_02Ani;
	
	public AnimationClip walk_01Ani;
	public AnimationClip walk_02Ani;
	public AnimationClip walk_03Ani;
	public AnimationClip runAnimation;
	public AnimationClip shotAni;
	public AnimationClip attk_01Ani;
	
	
	public AnimationClip dmgAni_1;
	public AnimationClip dmgAni_2;
	public AnimationClip dmgAni_3;
	public AnimationClip ani_Die01;
	
	private int ran;
	private int ranAni;
	
	
	private AnimationClip IDLE;
	private AnimationClip WALK;
	private AnimationClip DMG;
	
	
	public GameObject ipt_Dmg1;
	public GameObject ipt_Dmg2;
	public GameObject explosionParticle;
	
	public AudioClip sudFire;
	public AudioClip sudDmg1;
	public AudioClip sudDmg2;
	public AudioClip sudDmg3;
	public AudioClip sudDie1;

	public CapsuleCollider _collider;
	public Animation _animation;
	
	
	/// <summary>
	/// Reached through State.Damige. It plays the ranAni damage clip held on its last frame and
	/// tints the model red for that length, then resumes walking only if health is above 1.
	/// </summary>
	IEnumerator dmg_Body () {
		
		AudioSource.PlayClipAtPoint(sudDmg1 , transform.position);
		
		transform.Translate (0,0,-1);
		
		_animation[DMG.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(DMG.name);
		ManMapping.renderer.material.color = Color.red;
		
		yield return new WaitForSeconds(DMG.length);
		
		ManMapping.renderer.material.color = Color.white;
		
		if(zombieHealth > 1){
			zombieState = State.Walk;
			yield return StartCoroutine("ZombieSwitch");
		}
	}
	
	IEnumerator ZomDead () {
		// Clearing plyAtt ends ZomAttack's loop after its current clip.
		plyAtt = false;
		
		_animation[ani_Die01.name].speed =0.5f;
		_animation[ani_Die01.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(ani_Die01.name);
		yield return new WaitForSeconds(5.0f);
		// ranAni 1 or 2, about two chances in three, drops a coin 2 units above the body.
		if(ranAni <= 2){
                        Vector3 spawnPos = transform.position + new Vector3 (0,2,0);
                        Instantiate(Coin , spawnPos, Quaternion.identity);
                }
		
		WayPoint_GameManager.SendMessage("ZomKill",SendMessageOptions.DontRequireReceiver);	
		// The parent object is destroyed, not just this one.
		Destroy(transform.parent.gameObject);
 		
	}
	
	
}
