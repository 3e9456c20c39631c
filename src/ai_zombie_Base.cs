/*
 * Drives one enemy from spawn to death. Awake rolls its random look, route and attack style. Start
 * makes it a dog or a human and scales its health by the game manager's Level, and the Opn
 * coroutine plays an entry clip before switching to Walk. Update moves it toward a mid point and
 * then an end point near the origin, and each state change goes through ZombieSwitch, which starts
 * the coroutine for zombieState by name. The two damage methods lower health and pick a reaction
 * or death, while zombieState, plyAtt, MovePl and dmgPose are the flags these routines share, set
 * and clear.
 */
using UnityEngine;
using System.Collections;

public class Ai_zombie_Base : MonoBehaviour {

	/// <summary>
	/// Walking humans keep this default of 3; ZomWalk overwrites it with 1.5, 2.5 or 5 for a dog
	/// walking, a dog running or a human running.
	/// </summary>
	private float MoveSpeed = 3f;       //이동속도
	private float RotationSpeed = 2f;   //회전속도
	/// <summary>
	/// The route has two legs, pointMid first and then pointEnd; both are rolled once in Awake.
	/// </summary>
	private Vector3 pointMid;           //이동경로(Walk Point) - 중간지점
	private Vector3 pointEnd;           //이동경로(Walk Point) - 도착지점
	
	GameObject WayPoint_GameManager;    //게임매니저
	public GameObject Coin;             //코인

	/// <summary>
	/// ZombieSwitch maps these values to handlers; Opn has no case there because Start launches the
	/// entry coroutine directly.
	/// </summary>
	private enum State     // 상태.
	{
		Opn,            //등장
		Idle,           //정지
		Walk,			//걷기...(달리기포함)
		Attack,         //공격
		AttackShot,     //공격 - 총
		Damige,         //대미지_몸
		HeadDamige,     //대미지_머리
		Dead			//사망
	}
	
	State zombieState;   // 상태.
	
	public float zombieHealth = 100f;       // 체력.
	private int bulletDamige;               // 공격력.
	/// <summary>
	/// False while heading for pointMid; true once that leg or the shot attack is done, which makes
	/// Update call MovePlayer instead.
	/// </summary>
	private bool MovePl;                    //이동경로 - 도착지 찾기
	private bool dwSelect;                  //개 체크
	private bool shotAtt;                   //슛공격
	/// <summary>
	/// True while the close attack loop runs; ZomAttack keeps repeating until a damage or death
	/// path clears it.
	/// </summary>
	private bool plyAtt;                    //플레이어 공격
	/// <summary>
	/// Set when a hit reaction or death begins and cleared when the reaction clip ends.
	/// </summary>
	private bool dmgPose;                   //대미지포즈
	public int Dwhat;
	
	public  GameObject ManMapping;           //맵핑 - zombie_01
	public  BoxCollider _collider;
	/// <summary>
	/// ran (1-9) picks the entry clip and the dog's walk speed. ranAni (1-5) picks the texture, the
	/// damage, idle and walk clips, and the coin drop. randw (1-6) makes a dog on 1 and a shooter
	/// on 6.
	/// </summary>
	int ran;
	int ranAni;
	private int randw;
	
	public Animation _animation;                    //animation -------------------------------------------------
	public  AnimationClip opn_01Animation;          //등장_01 - 걷기(일반)
	public  AnimationClip opn_02Animation;          //등장_02 - 걷기(일반)
	public  AnimationClip idle_01Ani;               //정지_01 - idle
	public  AnimationClip idle_02Ani;               //정지_02 - idle
	public  AnimationClip idle_03Ani;               //정지_03 - idle
	public  AnimationClip idle_04Ani;               //정지_04 - 두리번거리기
	public  AnimationClip walk_01Ani;               //이동_01 - 걷기
	public  AnimationClip walk_02Ani;               //이동_02 - 걷기
	public  AnimationClip walk_03Ani;               //이동_03 - 걷기
	public  AnimationClip walk_04Ani;               //이동_04 - 걷기
	public  AnimationClip runAnimation;             //이동_05 - 달리기...          
	public  AnimationClip shotAni;                  //공격 - 총
	public  AnimationClip attk_01Ani;               //특공격_01
	AnimationClip IDLE;      //정지 - 이미 바뀐 AnimationClip 체인지
	AnimationClip WALK;      //걷기 - 이미 바뀐 AnimationClip 체인지
	public  AnimationClip dmgAni_1;                 //대미지_일반 - 1
	public  AnimationClip dmgAni_2;                 //대미지_일반 - 2
	public  AnimationClip dmgAni_3;                 //대미지_일반 - 3
	public  AnimationClip dmgAni_4;                 //대미지_일반 - 4
	public  AnimationClip dmgAni_5;                 //대미지_일반 - 5
	AnimationClip DMG;       //DMG - 이미 바뀐 AnimationClip 체인지 시
	public  AnimationClip dmg_hAnimation;           //대미지_해드
	public  AnimationClip die_01Animation;          //사망_01
	
	public  AnimationClip dw_opn_01Ani;             //강아지_등장_01 - 멍멍이
	public  AnimationClip dw_opn_02Ani;             //강아지_등장_02 - 개짖기
	public  AnimationClip dw_idle_01Ani;            //강아지_정지_01 - idle
	public  AnimationClip dw_walk_01Ani;            //강아지_걷기
	public  AnimationClip dw_runAni;                //강아지_달리기
	public  AnimationClip dw_dmgAni_1;              //강아지_대미지_일반 - 1
	public  AnimationClip dw_dmgAni_2;              //강아지_대미지_일반 - 2
	public  AnimationClip dw_dmgAni_h;              //강아지_대미지_해드
	public  AnimationClip dw_die_01Ani;             //강아지_사망_01
	//---------------------------------------------animation end ------------------------------------------------
	
	public  GameObject ipt_Dmg1;                    //머리  - 출력 파티클
	public  GameObject ipt_Dmg2;                    //몸   - 출력 파티클
	public  GameObject explosionParticle;           //일반 - 출력 파티클
	
	public AudioClip sudFire;      //좀비 총 
	public AudioClip sudDmg1;      //대미지 - 몸
	public AudioClip sudDmg2;      //대미지 - 해드
	public AudioClip sudDmg3;      //대미지 - 해드
	public AudioClip sudDie1;      //사망 음성 - 몸
	
	void Awake()
	{
		//코인
		Coin = Resources.Load("prefab_Coin") as GameObject;
		// The int overload of Random.Range excludes the maximum, so ran is 1-9, ranAni 1-5 and
		// randw 1-6.
		ran = Random.Range(1, 10);
		ranAni = Random.Range(1, 6);
		//-------------------------------------------------------
		randw = Random.Range(1, 7);
		//-------------------------------------------------------
		float ranPointX = Random.Range(-3, 3);
		float ranPointZ = Random.Range(6, 10);
		
		float ranPointX2= Random.Range(-0.3f, 0.3f);
		
		// Both coordinates come from the int overload, so pointMid has a whole-number X from -3 to
		// 2 and Z from 6 to 9; pointEnd sits one unit in front of the origin with a small X
		// jitter.
		pointMid = new Vector3(ranPointX, 0, ranPointZ);
		pointEnd = new Vector3(ranPointX2, 0, 1);
		//-------------------------------------------------------
		//게임매니저
		WayPoint_GameManager = GameObject.Find("GameManager");
		//-------------------------------------------------------
		//texture 호출
		ManMapping.renderer.material.mainTexture = Resources.Load("zombie_0" + ranAni) as Texture2D;
		//-------------------------------------------------------
		//공격
		if(randw > 5){ shotAtt = true; }
		
		// ranAni also chose the texture zombie_01 to zombie_05 above, so each look gets its own
		// damage clip; the range 1-5 covers every case here.
		switch(ranAni)
		{
		case 1:
			DMG = dmgAni_1;
			break;
		case 2:
			DMG = dmgAni_2;
			break;
		case 3:
			DMG = dmgAni_3;
			break;
		case 4:
			DMG = dmgAni_4;
			break;
		case 5:
			DMG = dmgAni_5;
			break;
		}
		//-------------------------------------------------------
		//정지
		switch(ranAni)
		{
		case 1:
			IDLE = idle_01Ani;
			break;
		case 2:
			IDLE = idle_02Ani;
			break;
		case 3:
			IDLE = idle_03Ani;
			break;
		case 4:
			IDLE = idle_04Ani;
			break;
		// ranAni 5 shares idle_04Ani with ranAni 4.
		case 5:
			IDLE = idle_04Ani;
			break;
		}
	}
/////////////////////////////////////////////////////////
	void Start () {
				
		//강아지여부/////////////////////////////////////////////////////////
		if(randw <= 1)
		{
			// A dog gets a low, long collider and a base health of 50 instead of 100.
			dwSelect = true;
			
			_collider.center = new Vector3(0f, 0.9f, -0.4f);
			_collider.size = new Vector3(1.5f, 1.5f, 2f);
			
			zombieHealth = 50f;
		}
		else
		{
			dwSelect = false;
			
			// The human collider is tall and narrow; ZomAttack later reshapes a dog's collider to
			// a similar upright box.
			_collider.center = new Vector3(0f, 1.66f, 0f);
			_collider.size = new Vector3(1.09f, 3.18f, 1f);
		}
		
		//공격력 받아오기...
		bulletDamige = WayPoint_GameManager.GetComponent<GameManager>().GM_bulletDamige;
		// Level multiplies health after the dog choice, so at Level 2 a human has 200 and a dog
		// 100. bulletDamige is an int read once here, so later changes in GameManager do not reach
		// this enemy.
		float a = WayPoint_GameManager.GetComponent<GameManager>().Level;
		zombieHealth = zombieHealth * a;

		//-------------------------------------------------------
		StartCoroutine("Opn");
	}
	
	/// <summary>
	/// Plays one entry clip, waits its length, then sets Walk and dispatches. A dog plays
	/// dw_opn_01Ani on ran 1-3 and dw_opn_02Ani on 4-9. A human plays opn_02Animation on 1-2,
	/// opn_01Animation on 3, and loops the idle clip for two lengths on 4-9. The ran ranges do not
	/// overlap, so only one branch plays.
	/// </summary>
	IEnumerator Opn()
	{
		if(dwSelect)
		{
			if(ran <= 3)
			{
				_animation[dw_opn_01Ani.name].wrapMode = WrapMode.ClampForever;
				_animation.Play(dw_opn_01Ani.name);
				yield return new WaitForSeconds(dw_opn_01Ani.length);
			}
			if(ran >= 4)
			{
				_animation[dw_opn_02Ani.name].wrapMode = WrapMode.ClampForever;
				_animation.Play(dw_opn_02Ani.name);
				yield return new WaitForSeconds(dw_opn_02Ani.length);
			}
		}
		else
		{
			if(ran <= 2) 
			{
				_animation[opn_02Animation.name].wrapMode = WrapMode.ClampForever;
				_animation.Play(opn_02Animation.name);
				yield return new WaitForSeconds(opn_02Animation.length);
			}
			if(ran == 3)
			{
				_animation[opn_01Animation.name].wrapMode = WrapMode.ClampForever;
				_animation.Play(opn_01Animation.name);
				yield return new WaitForSeconds(opn_01Animation.length);
			}
			if(ran >= 4)  
			{
				_animation[IDLE.name].wrapMode = WrapMode.Loop;
				_animation.Play(IDLE.name);
				yield return new WaitForSeconds(IDLE.length * 2);        
			}
		}
	//다음스테이지 이동
		zombieState = Ai_zombie_Base.State.Walk;   
		StartCoroutine(ZombieSwitch());
	}// opnAnimation  end
	
	/// <summary>
	/// Starts the handler for the current zombieState; the string names must match the coroutine
	/// names exactly. Walk calls ZomWalk directly because that only sets the looping clip and speed
	/// while Update does the moving.
	/// </summary>
	IEnumerator ZombieSwitch()  // 상태 체인지.
	{
	switch (zombieState){
	case State.Idle: // 정지 일때...
		StartCoroutine("ZomIdle");
		break;
	case State.Walk: // 이동 일때...
		ZomWalk();
		break;
	case State.Attack: // 공격 일때...
		StartCoroutine("ZomAttack");
		break;
	case State.AttackShot: // 슛공격 일때...
		StartCoroutine("AttackShot");
		break;
	case State.Damige: // 몸 대미지 일때...
		StartCoroutine("dmg_Body");
		break;
	case State.HeadDamige: // 머리 대미지 일때...
		StartCoroutine("dmg_h");
		break;
	case State.Dead: // 사망 일때...
		StartCoroutine("ZomDead");
		break;
		}
		yield return null;
	}
	
	/// <summary>
	/// Loops the idle clip for two of its lengths and ends without changing state.
	/// </summary>
	IEnumerator ZomIdle()
	{
		_animation[IDLE.name].wrapMode = WrapMode.Loop;
		_animation.Play(IDLE.name);
		yield return new WaitForSeconds(IDLE.length * 2);        
	}
	
	/// <summary>
	/// A dog walks at 1.5 on ran 1-5 and runs at 2.5 otherwise. A human with ranAni 1-4 cross-fades
	/// to its matching walk clip and keeps the current MoveSpeed, while ranAni 5 runs at 5.
	/// </summary>
	void ZomWalk()
	{	if(zombieHealth > 0)
		{
	
		if(dwSelect)
		{
			if(ran <= 5)
			{
				_animation[dw_walk_01Ani.name].wrapMode = WrapMode.Loop;
				_animation.Play(dw_walk_01Ani.name);
				MoveSpeed = 1.5f;
			}
			else
			{
				_animation[dw_runAni.name].wrapMode = WrapMode.Loop;
				_animation.Play(dw_runAni.name);
				MoveSpeed = 2.5f;
			}
		}
		else if(ranAni <= 4)
		{
			switch(ranAni)
			{
			case 1:
				WALK = walk_01Ani;
				break;
			case 2:
				WALK = walk_02Ani;
				break;
			case 3:
				WALK = walk_03Ani;
				break;
			case 4:
				WALK = walk_04Ani;
				break;
			}
			_animation[WALK.name].wrapMode = WrapMode.Loop;
			_animation.CrossFade(WALK.name, 0.2f);
		}
		else
		{
			_animation[runAnimation.name].wrapMode = WrapMode.Loop;
			_animation.CrossFade(runAnimation.name, 0.2f);
			MoveSpeed = 5f;
		}
		}
	}//walkAnimation  end
	
	void Update()
	{
		// Moves only in Walk, so every other state freezes the position until its coroutine sets
		// Walk again.
		if(zombieState == State.Walk && zombieHealth > 1)
		{
			if(!MovePl) { MoveMid(); }
			else { MovePlayer(); }
		}
	}
	void MoveMid()
	{
		// Slerp with smoothDeltaTime times RotationSpeed turns gradually, and Translate moves
		// along the current facing, so the path curves toward the target instead of snapping.
		Quaternion newRotation = Quaternion.LookRotation(pointMid - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.smoothDeltaTime * RotationSpeed);	
		transform.Translate(Vector3.forward * Time.smoothDeltaTime * MoveSpeed);
		
		// Within 1 unit a shooter switches to AttackShot, which also stops Update from calling
		// here; any other enemy sets MovePl and starts the second leg on the next frame.
		if(Vector3.Distance(transform.position, pointMid) <= 1)
		{
			if(shotAtt)
			{
				zombieState = State.AttackShot;
				StartCoroutine("ZombieSwitch");
			}
			else
			{
				MovePl = true;
			}
		}
	}
	void MovePlayer()
	{
		if(!plyAtt && zombieHealth > 0)
		{
			Quaternion newRotation = Quaternion.LookRotation(pointEnd - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.smoothDeltaTime * RotationSpeed);	 
			transform.Translate(Vector3.forward * Time.smoothDeltaTime * MoveSpeed);
			
			// A 0.5 unit radius ends the approach; plyAtt then blocks this method until a hit or
			// death clears it.
			if(Vector3.Distance(transform.position, pointEnd) <= 0.5)
			{
				plyAtt = true;  
				zombieState = State.Attack;
				StartCoroutine("ZombieSwitch");
			}	
		}
	}//MovePlayer   end
	//shot attk...
	IEnumerator AttackShot()
	{
	// The shot clip plays once; afterwards shotAtt is cleared and MovePl is set, so walking
	// resumes on the pointEnd leg.
	_animation[shotAni.name].wrapMode = WrapMode.ClampForever;
	_animation.Play(shotAni.name);
	yield return new WaitForSeconds(shotAni.length);
		
	shotAtt = false;
	MovePl = true;
		
	// If a hit during the shot left health at 1 or below, the state is left to the damage or death
	// handler.
	if(zombieHealth > 1.0f)
		{ 
		zombieState = Ai_zombie_Base.State.Walk;  
		StartCoroutine("ZombieSwitch");
		}
	}
	
	/// <summary>
	/// Every 0.55 s while plyAtt holds, sends Damige to the GameManager object and replays the
	/// attack clip at 0.7 speed. A dog's collider is reshaped first. Clearing plyAtt ends the loop
	/// only after the current wait.
	/// </summary>
	IEnumerator  ZomAttack()
	{
		if(zombieHealth > 1.0f)
		{
			if(dwSelect)
			{
				_collider.size = new Vector3(1f, 3f, 1f);
				_collider.center = new Vector3(0f, 1.4f, 0f);
			}
		 //공격력 -> 게임매니저 전송
			do
			{
				WayPoint_GameManager.SendMessage("Damige",SendMessageOptions.DontRequireReceiver);
				_animation[attk_01Ani.name].speed = 0.7f;
				_animation.Play(attk_01Ani.name);
				yield return new WaitForSeconds(0.55f);
			} 
			while(plyAtt);  
		}
	}//player attack end
	
	//대미지
	void ZomDamige()
	{
		// Body hit: subtracts bulletDamige once. pos is where the particle appears, raised by a
		// random height (lower for a dog) and moved one unit toward -Z.
		zombieHealth = zombieHealth - bulletDamige;
		Vector3 pos = transform.position;
		
		if(dwSelect)
		{
			pos.y = pos.y + Random.Range(0.5f, 0.9f);
			pos.z = pos.z -1;
		}
		else
		{
			pos.y = pos.y + Random.Range(0.8f, 1.6f);
			pos.z = pos.z -1;
		}
		
		if(zombieHealth <= 0)
		{
			// At death an attacking enemy is pushed back one unit and leaves the attack loop; the
			// collider is removed before the death coroutine starts.
			if(plyAtt)
			{ 
				transform.Translate(0,0,-1);   
				plyAtt = false;
			}
			dmgPose = true; 
			Destroy(_collider);
			Instantiate(ipt_Dmg2, pos, Quaternion.identity);
			zombieState = Ai_zombie_Base.State.Dead;
			StartCoroutine("ZombieSwitch");
		} 
		else if(zombieHealth == 70 || zombieHealth == 55 || zombieHealth == 50 || zombieHealth == 30 || zombieHealth == 25 || zombieHealth == 15)
		{
			// Reactions happen only when health lands exactly on one of these values. Starting at
			// 100 with bulletDamige 15, health goes 85, 70 (reaction), 55 (reaction), 40, 25
			// (reaction), 10, then -5 and death. Any other value only spawns explosionParticle.
			if(!plyAtt)
			{
				dmgPose = true; 
				Instantiate(ipt_Dmg1, pos, Quaternion.identity);
				zombieState = Ai_zombie_Base.State.Damige;
				StartCoroutine("ZombieSwitch");
			}
			else if(!dwSelect)
			{
				zombieState = Ai_zombie_Base.State.Damige;  
				StartCoroutine("ZombieSwitch");
				transform.Translate(0,0,-1);  
				plyAtt = false; 
			}
		}
		else
		{
			Instantiate(explosionParticle, pos, Quaternion.identity);
		}
	}//Zombie Damige   
	
	/// <summary>
	/// Both kinds step back one unit and tint red for the clip length, then return to white and
	/// clear dmgPose; with dmgPose just cleared, the resume check depends only on health.
	/// </summary>
	IEnumerator dmg_Body()
	{
		AudioSource.PlayClipAtPoint(sudDmg1, transform.position);
		
		if(dwSelect)
		{
			transform.Translate(0,0,-1);
			
			_animation[dw_dmgAni_1.name].wrapMode = WrapMode.ClampForever;
			_animation.Play(dw_dmgAni_1.name);
			
			ManMapping.renderer.material.color = Color.red;
			yield return new WaitForSeconds(dw_dmgAni_1.length);
			ManMapping.renderer.material.color = Color.white;
			
			dmgPose = false;  
		}
		else
		{
			transform.Translate(0,0,-1);
			
			_animation[DMG.name].wrapMode = WrapMode.ClampForever;
			_animation.Play(DMG.name);
			
			ManMapping.renderer.material.color = Color.red;
			yield return new WaitForSeconds(DMG.length);
			ManMapping.renderer.material.color = Color.white;
			
			dmgPose = false;  
		}
		
		if(zombieHealth > 0 && !dmgPose)
		{ 
			zombieState = Ai_zombie_Base.State.Walk;  
			StartCoroutine("ZombieSwitch");
		}
	}//body
	
	/// <summary>
	/// Head hit, ignored once health is below 1. A human takes triple damage, so bulletDamige 15
	/// removes 45, while a dog takes the plain amount. Every surviving head hit reacts, unlike the
	/// fixed values in ZomDamige, and an attacking enemy is knocked back one unit and leaves the
	/// attack loop.
	/// </summary>
	void DamigeHead()
	{
		//hard core
		if(zombieHealth < 1)
		{
			return;	
		}
		
		if(dwSelect)
		{
		zombieHealth = zombieHealth - bulletDamige;
		}
		else
		{
		zombieHealth = zombieHealth - (bulletDamige * 3);
		}
		Debug.Log("h=" + zombieHealth);
			
		if(zombieHealth > 0)
		{
			dmgPose = true; 
			if(!plyAtt)
			{
				zombieState = Ai_zombie_Base.State.HeadDamige;  
				StartCoroutine("ZombieSwitch");
			}
			else
			{
				zombieState = Ai_zombie_Base.State.HeadDamige; 
				StartCoroutine("ZombieSwitch");
				transform.Translate(0,0,-1);     
				plyAtt = false; 
			}
		}
		else
		{
				// A head kill removes the collider like a body kill but spawns no particle.
				Destroy(_collider);
				zombieState = Ai_zombie_Base.State.Dead;  
				StartCoroutine("ZombieSwitch");
		}
	}//Zombie Damige 
	
	/// <summary>
	/// Works like dmg_Body with the head clips; only the human path plays sudDmg3 and steps back
	/// two units.
	/// </summary>
	IEnumerator dmg_h()
	{
		if(dwSelect)
		{
			_animation[dw_dmgAni_h.name].wrapMode = WrapMode.ClampForever;
			_animation.Play(dw_dmgAni_h.name);
			
			ManMapping.renderer.material.color = Color.red;
			yield return new WaitForSeconds(dw_dmgAni_h.length);
			ManMapping.renderer.material.color = Color.white;
			
			dmgPose = false;         
		}
		else
		{
			_animation[dmg_hAnimation.name].wrapMode = WrapMode.ClampForever;
			_animation.Play(dmg_hAnimation.name);
			
			ManMapping.renderer.material.color = Color.red;
			
			AudioSource.PlayClipAtPoint(sudDmg3, transform.position);
			transform.Translate(0,0,-2);
			yield return new WaitForSeconds(dmg_hAnimation.length);
			ManMapping.renderer.material.color = Color.white;
			
			dmgPose = false;     
		}
		
		if(zombieHealth > 0)
		{ 
			zombieState = Ai_zombie_Base.State.Walk;  
			StartCoroutine("ZombieSwitch");
		}
	}//head
	
	/// <summary>
	/// Clearing plyAtt ends any attack loop. The death clip plays at half speed and holds its last
	/// frame. After 4 s, ranAni 1 or 2 (two of the five looks) drops a coin 2 units up, and then
	/// the parent object is removed.
	/// </summary>
	IEnumerator ZomDead()
	{	
		plyAtt = false;
		
		AudioSource.PlayClipAtPoint(sudDie1,transform.position);
		
		if(dwSelect)
		{
			_animation[dw_die_01Ani.name].speed = 0.5f;
			_animation[dw_die_01Ani.name].wrapMode = WrapMode.ClampForever;
			_animation.Play(dw_die_01Ani.name);
		}
		else
		{
			_animation[die_01Animation.name].speed = 0.5f;
			_animation[die_01Animation.name].wrapMode = WrapMode.ClampForever;
			_animation.Play(die_01Animation.name);
		}
		
		yield return new WaitForSeconds(4.0f);
		
		if(ranAni <= 2) //코인
		{
			Vector3 spawnPos = transform.position + new Vector3(0,2,0);
			Instantiate(Coin, spawnPos, Quaternion.identity);
		}
		
		// Destroys the parent, so this enemy must be spawned under one; Destroy takes effect at
		// the end of the frame, so the ZomKill message below is still sent.
		Destroy(transform.parent.gameObject);
		
		WayPoint_GameManager.SendMessage("ZomKill",SendMessageOptions.DontRequireReceiver);
	}//dead animation
}//AI_class  end
