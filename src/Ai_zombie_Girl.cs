/*
 * Runs a girl-type zombie on top of Ai_zom_Status, whose StarSetting, RandomNum, MoveMid, MoveNext
 * and ZombieSwitch it calls for setup, steering and state dispatch. Awake fixes health at 200 and
 * rolls one of three skins with matching walk and damage clips. Start enters Walk, and Update
 * steers while in Walk, using MovePl to choose between the two legs. The idle, shot and damage
 * coroutines return to Walk through ZombieSwitch. Bullet hits subtract damage, react at fixed
 * health marks, and at zero or below start the death sequence.
 */
using UnityEngine;
using System.Collections;

public class Ai_zombie_Girl : Ai_zom_Status {
	
		
	public Animation _animation;
	
	private AnimationClip aniWalk ;
	private AnimationClip aniDmg ;
	
	public AnimationClip ani_idle01;
	public AnimationClip ani_idle02;
	
	public AnimationClip ani_Walk01;
	public AnimationClip ani_Walk02;
	public AnimationClip ani_Walk03;
	
	public AnimationClip ani_Run01;
	public AnimationClip ani_Run02;
	
	public AnimationClip ani_Shot01;
	
	public AnimationClip ani_Dmg01;	
	public AnimationClip ani_Dmg02;	
	public AnimationClip ani_Dmg03;	
	public AnimationClip ani_Die01;		
	
	public GameObject ipt_Dmg1;
	public GameObject ipt_Dmg2;
	
	public AudioClip sud_Fire01;
	
	public AudioClip sud_Dmg01;
	public AudioClip sud_Dmg02;
	public AudioClip sud_Die01;
	
	void Awake(){
		StarSetting();
		RandomNum(1);
		
		transform.position = pointStart;
		
		zombieHealth = 200;
		ManMapping = transform.FindChild("zomGirl");
		
		// ranAni is 1..5. Values 1-2 pick set 01, 3-4 pick set 02 and 5 picks set 03, so the last
		// set is half as likely as each of the others.
		ranAni = Random.Range(1,6);
		
		if(ranAni < 3){
			aniWalk = ani_Walk01;
			aniDmg  = ani_Dmg01;
			ManMapping.renderer.material.mainTexture = 
				Resources.Load("zomGirl_01") as Texture2D;	
		}else if (ranAni < 5)
		{
			aniWalk = ani_Walk02;
			aniDmg 	= ani_Dmg02;
			ManMapping.renderer.material.mainTexture = 
				Resources.Load("zomGirl_02") as Texture2D;
		}else {
			aniWalk = ani_Walk03;
			aniDmg 	= ani_Dmg03;
			ManMapping.renderer.material.mainTexture = 
				Resources.Load("zomGirl_03") as Texture2D;
		}
	}
	
	void Start(){
		
		zombieState = State.Walk;
		ZombieSwitch();
	}
	
	IEnumerator ZomIdle()
	{
			
		
		// ranAni 1-3 uses idle01 and 4-5 uses idle02. The looped clip runs for two of its lengths
		// before walking again.
		if(ranAni <= 3){
			_animation[ani_idle01.name].wrapMode = WrapMode.Loop;
			_animation.Play(ani_idle01.name);
			yield return new WaitForSeconds(ani_idle01.length*2);
		}else 
		{
			_animation[ani_idle02.name].wrapMode = WrapMode.Loop;
			_animation.Play(ani_idle02.name);
			yield return new WaitForSeconds(ani_idle02.length*2);
		}
		
		zombieState = State.Walk;
		ZombieSwitch();
			
	}
	
	IEnumerator ZomWalk()
	{		
		if(zombieHealth > 0){
			// ran 6 or below walks at speed 2, ran 7 runs at 5, and anything higher runs at 7.
			if(ran <= 6){
				_animation[aniWalk.name].wrapMode = WrapMode.Loop;
				_animation.CrossFade(aniWalk.name,0.1f);
				MoveSpeed = 2.0f;
				
			}else if (ran == 7)
			{
				_animation[ani_Run01.name].wrapMode = WrapMode.Loop;
				_animation.CrossFade(ani_Run01.name,0.1f);
				MoveSpeed = 5;	
			}else {
				_animation[ani_Run02.name].wrapMode = WrapMode.Loop;
				_animation.CrossFade(ani_Run02.name,0.1f);
				MoveSpeed = 7;	
			}		
			
		}
		yield return null;
	}
	
	void Update () {
		
		// Steering happens only in Walk with positive health. MovePl chooses between the first leg
		// and the next one.
		if (zombieState == State.Walk && zombieHealth > 0){
				if (!MovePl)
				{
					MoveMid(1);
					
					Debug.Log("aaa");
				}else
					{	
						MoveNext(1);
					
						Debug.Log("bbb");
					}
		
				Debug.Log(zombieState);
		}
		
	}
	
	
	
	IEnumerator AttackShot(){
		
		// A 0.4 s pause comes before the shot clip, which is held on its last frame for its
		// length.
		yield return new WaitForSeconds(0.4f);
		_animation[ani_Shot01.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(ani_Shot01.name);
		yield return new WaitForSeconds(ani_Shot01.length);
		
		shotAtt = false;
		zombieState = State.Walk;
		ZombieSwitch();
	}
	
	void OnCollisionEnter (Collision collision)
	{
		if(collision.transform.tag == "Bullet")
		{   
			Vector3 SpawnPos = collision.transform.position;
			
			
			// Thresholds are exact matches measured from the starting health of 200, with no
			// attack-phase guard. With damage 10, the first reaction comes at 150, after five
			// hits.
			zombieHealth -= bulletDamige;
			
			//various zombies damaged	
			if (zombieHealth == 150 || zombieHealth == 130 || zombieHealth == 100 || zombieHealth ==80 || 
			zombieHealth == 50 || zombieHealth == 30 )
			{
					zombieState = State.Damige;
					ZombieSwitch();
					Instantiate(ipt_Dmg1, SpawnPos,Quaternion.identity);
			}
			
			
			//sudden zombie dead	
			if (zombieHealth <= 0)
			{
				
				// The collider goes first so later bullets stop registering; the step back follows
				// the state change.
				Destroy(transform.collider);
				
				zombieState = State.Dead;
				ZombieSwitch();
				transform.Translate (0,0,-1);
				Instantiate(ipt_Dmg2, SpawnPos,Quaternion.identity);	
			}
		}
	}
	
	
		IEnumerator dmg_Body () {	
		transform.Translate (0,0,-1);
		
		_animation[aniDmg.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(aniDmg.name);
		
		ManMapping.renderer.material.color = Color.red;		
		yield return new WaitForSeconds(aniDmg.length);
		
		ManMapping.renderer.material.color = Color.white;
		
		// Walking resumes only above 1 health.
		if(zombieHealth > 1){
			zombieState = State.Walk;
			ZombieSwitch();
		}
	}
	
	IEnumerator ZomDead () {

		AudioSource.PlayClipAtPoint(sud_Die01 , transform.position);
		
		
		_animation[ani_Die01.name].speed =0.5f;
		_animation.Play(ani_Die01.name);
		
		yield return new WaitForSeconds(4.0f);
		
		// ran 2 or below drops a coin two units above the body.
		if(ran <= 2){
                        Vector3 spawnPos = transform.position + new Vector3 (0,2,0);
                        Instantiate(Coin , spawnPos, Quaternion.identity);
                }
		
		// Destroy is deferred to the end of the frame, so the ZomKill message on the next line is
		// still sent.
		Destroy(transform.parent.gameObject);
		WayPoint_GameManager.SendMessage("ZomKill",SendMessageOptions.DontRequireReceiver);	
 		
	}
	
}
