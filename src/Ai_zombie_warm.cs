/*
 * Drives one zombie through a fixed sequence: an opening clip or idle pause, a walk to a random
 * midpoint, a walk to an end point near the origin, then a looping attack that reports hits to the
 * GameManager object. Awake rolls the random values that later steps read. Start reads bullet
 * damage and level from the GameManager, so an object named GameManager must exist when Awake
 * runs. Every state change sets zombieState and then starts a new ZombieSwitch, while Update moves
 * the zombie only in the Walk state. Body and head damage lower zombieHealth and can interrupt the
 * attack, stagger the zombie or kill it.
 */
using UnityEngine;
using System.Collections;

public class Ai_zombie_warm : MonoBehaviour {

	Vector3 pointMid, pointEnd;
	
	private GameObject WayPoint_GameManager;

	/// <summary>
	/// ZombieSwitch reads zombieState to choose a routine, and Update reads it to decide whether to
	/// move.
	/// </summary>
	private enum State {Opn, Idle, Walk, Attack, AttackShot, Damige, HeadDamige, Dead}
	private State zombieState;

	private int bulletDamige;
	private bool MovePl;  // ゾンビが最初の動きを終わって、プレイヤーに向かって走りだすことを決める
	public bool dwSelect;  // アメリカゾンビか韓国ゾンビか決定
	private bool plyAtt;  // 主人公接触時停止
	private bool dmgPose;  // ヒットアニメーションコントロール
	
	public int Dwhat;

	public GameObject ManMapping;
	public BoxCollider _collider;

	/// <summary>
	/// Rolled once in Awake. ran picks one of three opening clips, and ranAni picks the damage
	/// clip, walking or running, and the death clip.
	/// </summary>
	int ran, ranAni, randw;

	float MoveSpeed = 2.0f;
	float RotationSpeed = 2.0f;
	
	
	/// <summary>
	/// Base health; Start adds ten per GameManager level.
	/// </summary>
	float zombieHealth = 30f;
	
	[SerializeField]
	public	Animation	_animation;
	[SerializeField]
	public	AnimationClip	opn_01Ani;   
	[SerializeField]
	public	AnimationClip	opn_02Ani;   
	[SerializeField]
	public	AnimationClip	opn_03Ani;   
	[SerializeField]
	public	AnimationClip	idle_01Ani;
	[SerializeField]
	public	AnimationClip	walk_01Ani;
	[SerializeField]
	public	AnimationClip	runAnimation;
	[SerializeField]
	public	AnimationClip	attk_01Ani;
	[SerializeField]
	public	AnimationClip	dmgAni_1;
	[SerializeField]
	public	AnimationClip	dmgAni_2;
	[SerializeField]
	public	AnimationClip	die_01Ani;	
	[SerializeField]
	public	AnimationClip	die_02Ani;
	
	private	AnimationClip DMG;
	
	public GameObject ipt_Dmg1;
	public GameObject ipt_Dmg2;

	public GameObject explosionParticle;
	
	public AudioClip sudFire;
	public AudioClip sudDmg1;
	public AudioClip sudDmg2;	
	public AudioClip sudDie1;
	
	// Use this for initialization
	void Awake () {
		// Integer Random.Range excludes the upper bound, so ran is 1 to 3 and ranAni is 1 to 5.
		ran = Random.Range(1,4);
		ranAni = Random.Range(1,6);
		randw = Random.Range(1,7);
		
		float a, n;
		float x;
		// The integer overload gives a lateral offset of -3 to 2 and a depth of 6 to 9. x is a
		// float between -0.3 and 0.3, so pointEnd stays close to (0, 0, 1).
		a = Random.Range(-3,3);
		n = Random.Range(6,10);
		x = Random.Range(-0.3f,0.3f);
		pointMid = new Vector3(a, 0, n);
		pointEnd = new Vector3(x, 0, 1);
		
		
		WayPoint_GameManager = GameObject.Find("GameManager");
		
		// Odd ranAni values (1, 3, 5) pick dmgAni_1 and even ones (2, 4) pick dmgAni_2, so every
		// rolled value assigns DMG.
		switch(ranAni)
		{
			case 1 :
				DMG = dmgAni_1;
				break;
			case 2 :
				DMG = dmgAni_2;
				break;
			case 3 :
				DMG = dmgAni_1;
				break;			
			case 4 :
				DMG = dmgAni_2;
				break;
			case 5 :
				DMG = dmgAni_1;
				break;
		}
	}
	
	void Start () {
		bulletDamige = WayPoint_GameManager.GetComponent<GameManager>().GM_bulletDamige;
		
		float z = WayPoint_GameManager.GetComponent<GameManager>().Level;
		// Example: Level 2 gives 30 + 20 = 50 health.
		zombieHealth = zombieHealth + (z * 10);
		
		StartCoroutine("Opn");
	}
	
	
	
	/// <summary>
	/// With dwSelect false the zombie plays its rolled opening clip and waits for its full length;
	/// with dwSelect true it waits for ZomIdle instead. Only after that wait does it enter Walk,
	/// which lets Update start moving it.
	/// </summary>
	IEnumerator Opn () {
		if(!dwSelect)
		{
			switch(ran)
			{
				case 1 :
				_animation[opn_01Ani.name].wrapMode = WrapMode.ClampForever;
				_animation.Play(opn_01Ani.name);
				yield return new WaitForSeconds(opn_01Ani.length);
				break;
				
				case 2 :
				_animation[opn_02Ani.name].wrapMode = WrapMode.ClampForever;
				_animation.Play(opn_02Ani.name);
				yield return new WaitForSeconds(opn_02Ani.length);
				break;
				
				case 3 :
				_animation[opn_03Ani.name].wrapMode = WrapMode.ClampForever;
				_animation.Play(opn_03Ani.name);
				yield return new WaitForSeconds(opn_03Ani.length);
				break;
			}
		}
		else
			yield return StartCoroutine(ZomIdle());
		
		zombieState = State.Walk;
		StartCoroutine(ZombieSwitch());
	}
	
	
	
	/// <summary>
	/// Dispatches once on the current state and then finishes, so callers must set zombieState
	/// first. Walk calls ZomWalk directly because it only changes the animation; the movement
	/// itself happens in Update.
	/// </summary>
	IEnumerator ZombieSwitch () {
		switch(zombieState)
		{
			case State.Idle : 
				StartCoroutine("ZomIdle");
				break;
			case State.Walk :
				ZomWalk();
				break;
			case State.Attack :
				StartCoroutine("ZomAttack");
				break;
			case State.AttackShot :
				StartCoroutine("AttackShot");
				break;
			case State.Damige :
				StartCoroutine("dmg_Body");
				break;
			case State.HeadDamige :
				StartCoroutine("dmg_h");
				break;
			case State.Dead :
				StartCoroutine("ZomDead");
				break;
		}
		yield return null;
	}
		
		
		
	IEnumerator ZomIdle () {
		_animation[idle_01Ani.name].wrapMode = WrapMode.Loop;
		_animation.Play(idle_01Ani.name);
		// Waits for two loops of the idle clip, which is the delay Opn uses when dwSelect is set.
		yield return new WaitForSeconds(idle_01Ani.length * 2);
	}
	
	
	
	void ZomWalk () {
		if(zombieHealth > 0) {
			// ranAni 1 to 4 walks at the default speed; ranAni 5 runs and raises MoveSpeed to 3.
			if(ranAni <= 4) {
				_animation[walk_01Ani.name].wrapMode = WrapMode.Loop;
				_animation.CrossFade(walk_01Ani.name, 0.2f);
			}
			else {
				_animation[runAnimation.name].wrapMode = WrapMode.Loop;
				_animation.CrossFade(runAnimation.name, 0.2f);
				MoveSpeed = 3.0f;
			}
		}
	}
	
	
	
	// Update is called once per frame
	void Update () {
	
		if(zombieState == State.Walk){
			// Movement stops once health drops to 1 or lower, and MovePl picks the leg: the
			// midpoint first, then the end point.
			if(zombieHealth > 1) {
				if(!MovePl)
					MoveMid();
				else
					MovePlayer();
			}
		}
	}
	
	/// <summary>
	/// Turns gradually toward pointMid and steps along the zombie's own forward axis, so it curves
	/// toward the target instead of moving in a straight line. Within 1 unit it switches to the
	/// second leg.
	/// </summary>
	void MoveMid () {
		// 목적지와 현재 위치의 각도를 구해 회전
		transform.rotation = Quaternion.Slerp(transform.rotation,
		Quaternion.LookRotation(pointMid - transform.position), Time.smoothDeltaTime * RotationSpeed);
		
		transform.Translate(Vector3.forward * Time.smoothDeltaTime * MoveSpeed);
		
		if(Vector3.Distance(transform.position, pointMid) <= 1)
		{
			// ゾンビの位置が基準点に到着したらMovePlトラックをtureにします
			// ゾンビの移動が果てます
			MovePl = true;
		}
	}
	
	void MovePlayer () {
	
		if(!plyAtt && zombieHealth > 0){
			transform.rotation = Quaternion.Slerp(transform.rotation,
			Quaternion.LookRotation(pointEnd - transform.position), Time.smoothDeltaTime * RotationSpeed);
		
			transform.Translate(Vector3.forward * Time.smoothDeltaTime * MoveSpeed);
		
			// Coming within 0.5 units ends the walk: plyAtt freezes MovePlayer, and the Attack
			// state starts ZomAttack.
			if(Vector3.Distance(transform.position, pointEnd) <= 0.5f)
			{
				plyAtt = true;
				zombieState = State.Attack;
				StartCoroutine("ZombieSwitch");
			}
		}
	}
	
	IEnumerator ZomAttack() {
		if(zombieHealth > 1){
			// The collider is resized and raised for the attack pose. Later damage or death clears
			// plyAtt, which ends the loop below.
			_collider.size = new Vector3(0.72f, 1.4f, 1f);
			_collider.center = new Vector3(0, 2.3f, 0);
			
			while(plyAtt){
				// Each pass sends one hit to the GameManager object, every 0.55 seconds, for as
				// long as plyAtt stays true.
				WayPoint_GameManager.SendMessage("Damige", SendMessageOptions.DontRequireReceiver);
				
				_animation[attk_01Ani.name].speed = 0.7f;
				_animation.Play(attk_01Ani.name);
				yield return new WaitForSeconds(0.55f);
			}
		}
	}	
	
	void ZomDamige () {
		// Subtracts the bulletDamige value read in Start. cp is the effect spawn point, raised
		// slightly and moved one unit toward -z.
		zombieHealth -= bulletDamige;
		Debug.Log("body=" + zombieHealth);

		Vector3 cp = transform.position;
		cp.y += Random.Range(0.1f, 0.3f);
		cp.z --;
			
		// At zero or below, the zombie steps back, ends any attack loop by clearing plyAtt, loses
		// its collider and switches to Dead.
		if(zombieHealth <= 0) {
			if(plyAtt){
				transform.Translate(0, 0, -1f);
				plyAtt = false;
			}			

			dmgPose = true;
			
			Destroy(_collider);
			// 몸의 피격 효과-------------------------------------------------
			GameObject dmgPiece = Instantiate(ipt_Dmg2, cp, Quaternion.identity) as GameObject;
			
			zombieState = State.Dead;
			StartCoroutine("ZombieSwitch");
		}
		else if(zombieHealth == 20f || zombieHealth == 15f) {
			if(!plyAtt){	
				dmgPose = true;
				
				// 몸의 피격 효과-------------------------------------------------
				GameObject dmgPiece = Instantiate(ipt_Dmg1, cp, Quaternion.identity) as GameObject;
				
				zombieState = State.Damige;
				StartCoroutine("ZombieSwitch");
			}
		}
		else {				
			// Any other hit that leaves the zombie alive only spawns the explosion particle.
			GameObject dmgeffect = Instantiate(explosionParticle, cp, Quaternion.identity) as GameObject;
		}
	}
	
	IEnumerator dmg_Body () {
		// Steps back one unit and tints ManMapping red for the length of the DMG clip, then
		// restores white.
		AudioSource.PlayClipAtPoint(sudDmg1, transform.position);
		
		transform.Translate(0, 0, -1f);
		
		_animation[DMG.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(DMG.name);
		
		ManMapping.renderer.material.color = Color.red;
		yield return new WaitForSeconds(DMG.length);
		ManMapping.renderer.material.color = Color.white;
			
		dmgPose = false;
		
		// Returns to Walk only if the zombie is still alive, so a kill during the stagger is left
		// to the Dead path.
		if(zombieHealth > 0 && !dmgPose) {
			zombieState = State.Walk;
			StartCoroutine("ZombieSwitch");
		}
	}
	
	
	void DamigeHead () {
		// Hits after health falls below 1 are ignored, so a dying zombie is not sent to Dead
		// twice.
		if(zombieHealth < 1){
			return;
		}
		
		// With 30 health and 5 damage, a head hit leaves 25 when dwSelect is set and 15 otherwise.
		if(dwSelect)
			zombieHealth -= bulletDamige;
		else
			zombieHealth -= (bulletDamige*3);
		
		Debug.Log("h=" + zombieHealth);
		
		if(zombieHealth > 0){
			dmgPose = true;

			// Both branches enter HeadDamige. A zombie that was attacking is also pushed back one
			// unit, and its attack loop is ended.
			if(!plyAtt){
				zombieState = State.HeadDamige;
				StartCoroutine("ZombieSwitch");
			}
			else {
				zombieState = State.HeadDamige;
				StartCoroutine("ZombieSwitch");
				transform.Translate(0, 0, -1f);
				plyAtt = false;
			}
		}
		else {
			//------------------------------------Box_Collider 삭제
			Destroy(_collider);		
			
			zombieState = State.Dead;
			StartCoroutine("ZombieSwitch");	
		}
	}
	
	
	
	/// <summary>
	/// Clearing plyAtt first stops any running ZomAttack loop.
	/// </summary>
	IEnumerator ZomDead () {
		plyAtt = false;
		
		AudioSource.PlayClipAtPoint(sudDie1, transform.position);
		
		// ranAni 1 to 3 uses die_01Ani and ranAni 4 or 5 uses die_02Ani. Both play at half speed
		// and hold on the last frame.
		if(ranAni < 4) {
			_animation[die_01Ani.name].speed = 0.5f;
			_animation[die_01Ani.name].wrapMode = WrapMode.ClampForever;
			_animation.Play(die_01Ani.name);
		}
		else {
			_animation[die_02Ani.name].speed = 0.5f;
			_animation[die_02Ani.name].wrapMode = WrapMode.ClampForever;
			_animation.Play(die_02Ani.name);
		}
		
		yield return new WaitForSeconds(4);
		// Destroys the parent object, not just this one, after four seconds. Unity delays
		// destruction until the end of the frame, so the ZomKill message below is still sent.
		Destroy(transform.parent.gameObject);
			
		WayPoint_GameManager.SendMessage("ZomKill", SendMessageOptions.DontRequireReceiver);
	}

}
