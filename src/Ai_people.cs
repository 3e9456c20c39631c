/*
 * Drives one walking person along a random two-point route. Awake rolls the route, the walk style
 * and the texture. Start reads bullet damage from the GameManager object and starts the walk, then
 * Update steers toward a middle point and then an end point. Reaching the end sends PeopleGoal and
 * removes the object. Bullet hits lower health, play a hit reaction at set values and, at zero,
 * play a death animation before the parent is removed and PeoKill is sent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ai_people : MonoBehaviour
{
	float MoveSpeed = 3;
	float RotationSpeed = 2;
	enum State
	{Opn, Idle, Walk, Damige, Dead}
	
	Vector3 pointMid;
	Vector3 pointEnd;
	GameObject GameManager;
	State zombieState;
	int bulletDamige;
	int zombieHealth = 40;
	bool MovePl = false;
	public int Dwhat;
	public Transform ManMapping;
	
	int ran;//spawn
	int ranAni;//animation
	
	public Animation _animation;
	public AnimationClip walk_01Ani;
	public AnimationClip walk_02Ani;
	public AnimationClip walk_03Ani;
	public AnimationClip dmg_01Ani;
	public AnimationClip die_01Animation;
	
	AnimationClip WALK;
	
	
	AudioClip sudDmg1;
	AudioClip sudDie1;
	AudioClip sudEnd;
	
	void Awake()
	{
		// Integer Range excludes the max, so ran is 1 to 9 and ranAni is 1 to 4; ranAni picks both
		// the texture and the walk clip.
		ran = Random.Range(1,10);
		ranAni = Random.Range(1,5);
		
		// The integer overloads give x in -4..3 and z in 6..9; the end point uses the float
		// overload, so its x is anywhere from -2 to 2, at z = -4.
		float pointMid_x = Random.Range(-4,4);
		float pointMid_z = Random.Range(6,10);
		float pointEnd_x = Random.Range(-2f,2f);
		
		pointMid = new Vector3(pointMid_x,0,pointMid_z);
		pointEnd = new Vector3(pointEnd_x,0,-4);
		
		GameManager =GameObject.Find("GameManager");
		
		// Rolls 1 to 6 (six of nine) skip the middle point and head straight for the end point.
		if(ran<7)
		{
			MovePl = true;
		}
		
		
		// For example, ranAni 2 loads people_02.
		ManMapping.renderer.material.mainTexture = 
			Resources.Load("people_0"+ranAni) as Texture2D;
	}
	
	// Use this for initialization
	void Start () {
		
		// Throws if Awake found no object named GameManager, since GetComponent is then called on
		// null.
		this.bulletDamige = this.GameManager.GetComponent<GameManager>().GM_bulletDamige;
			
		
		this.zombieState = State.Walk;
		this.ZombieSwitch("Walk");
	}
	
	void ZombieSwitch(string zomState){
		switch(zomState){
		case "Walk":
			ZomWalk();
			break;
		case "Damige":
			StartCoroutine("dmg_Body");
			break;
		case "Dead":
			StartCoroutine("ZomDead");
			break;
		}
	}
	void ZomWalk(){
		switch(ranAni)
		{case 1:
			WALK = walk_01Ani;
			break;
		case 2:
			WALK = walk_02Ani;
			break;
		case 3:
			WALK = walk_03Ani;
			break;
		// Rolls 3 and 4 share the third walk clip.
		case 4:
			WALK = walk_03Ani;
			break;
		}
		
		// The looping wrap keeps the walk playing until a hit or death clip replaces it.
		_animation[WALK.name].wrapMode = WrapMode.Loop;
		_animation.CrossFade(WALK.name,0.2f);
	}
	
	
	// Update is called once per frame
	void Update () {
		// The hit and death coroutines change the state or drop health, which freezes movement
		// while they run.
		if(zombieState == State.Walk && zombieHealth >0)
		{
			if(!MovePl)
			{MoveMid();}
			else
			{MovePlayer();}
		}
		
	}
	
	
	void MoveMid()
	{
		
		this.transform.rotation 
			= Quaternion.Slerp(this.transform.rotation,Quaternion.LookRotation(pointMid - this.transform.position), Time.smoothDeltaTime *RotationSpeed);
		
		this.transform.Translate(Vector3.forward * Time.smoothDeltaTime * MoveSpeed); 
		
		// Once within one unit of the middle point, the next Update switches to MovePlayer.
		if(Vector3.Distance(this.transform.position, pointMid) <=1 )
		{
			MovePl = true;
		}
		
		
		
	}
	void MovePlayer()
	{
		
		this.transform.rotation 
			= Quaternion.Slerp(this.transform.rotation,Quaternion.LookRotation(pointEnd - this.transform.position), Time.smoothDeltaTime *RotationSpeed);
		
		this.transform.Translate(Vector3.forward * Time.smoothDeltaTime * MoveSpeed); 
		
		if(Vector3.Distance(this.transform.position,pointEnd)<=0.5f)
		{
			// DontRequireReceiver lets SendMessage go out even if nothing handles PeopleGoal.
			GameManager.SendMessage("PeopleGoal",SendMessageOptions.DontRequireReceiver);
			
			Destroy(this.gameObject);
		}
		
		
	}
	
	public void OnCollisionEnter (Collision collision){
		if(collision.transform.tag == "Bullet"){
			zombieHealth -= bulletDamige;
			Debug.Log(zombieHealth);
			// Hit reactions fire only on exact values, so they depend on the damage step: with
			// damage 10, health goes 40, 30 (reaction), 20 (reaction), 10, 0 (death); with damage
			// 15 it goes 25 (reaction), 10, -5 (death).
			if(zombieHealth == 30 || zombieHealth == 25 || zombieHealth == 20 ){
				zombieState = State.Damige;
				ZombieSwitch("Damige");
			}
			if(zombieHealth <= 0){
				this.transform.Translate(0,0,-1);
				ZombieSwitch("Dead");
				// Removing the collider stops further bullets from re-entering this block and
				// restarting the death coroutine.
				Destroy(this.transform.collider);
			}
		}
	}
	
	/// <summary>
	/// Applies the same damage and state rules as a bullet collision, without the tag check.
	/// </summary>
	void ZomDamige(){
		zombieHealth -= bulletDamige;
		Vector3 firePoint = this.transform.position;
		firePoint.y += Random.Range(0.8f,1.6f);
		firePoint.z -= 1;
		if(zombieHealth == 30 || zombieHealth == 25 || zombieHealth == 20 ){
			zombieState = State.Damige;
			ZombieSwitch("Damige");
		}
		if(zombieHealth <= 0){
			this.transform.Translate(0,0,-1);
			ZombieSwitch("Dead");
			Destroy(this.transform.collider);
		}
	}
	
	IEnumerator dmg_Body(){
		this.transform.Translate(0,0,-1);
		// ClampForever holds the last frame, so the pose stays until the walk crossfades back in.
		_animation[dmg_01Ani.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(dmg_01Ani.name);
		ManMapping.renderer.material.color = Color.red;
		
		yield return new WaitForSeconds(dmg_01Ani.length);
		ManMapping.renderer.material.color = Color.white;
		// Walking resumes only if the body survived; a death during the wait leaves ZomDead in
		// control.
		if(zombieHealth > 1 ){
			zombieState = State.Walk;
			ZombieSwitch("Walk");
		}
	}
	
	IEnumerator ZomDead(){
		Debug.Log(zombieState);
		// Half speed stretches the death clip, and the four-second wait lets it play before
		// removal.
		_animation[die_01Animation.name].speed = 0.5f;
		_animation[die_01Animation.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(die_01Animation.name);
		yield return new WaitForSeconds(4.0f);
		// Destroy takes effect at the end of the frame, so the message below still goes out.
		Destroy(this.transform.parent.gameObject);
		
		GameManager.SendMessage("PeoKill",SendMessageOptions.DontRequireReceiver);
	}
}
