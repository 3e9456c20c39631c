/*
 * Holds the shared health, setup and waypoint movement for enemy subclasses. bulletDamige stays 0
 * until StarSetting runs, which loads the coin prefab and reads damage from the GameManager
 * object. RandomNum picks targets, while MoveMid and MoveNext steer toward them and count arrival
 * within three units. After MoveNext some rolls stop in Idle instead of picking a new point. State
 * changes go through ZombieSwitch, which starts a coroutine by name.
 */
using UnityEngine;

public class Ai_zom_Status : MonoBehaviour {
	
	protected float MoveSpeed = 2;
	protected float RotationSpeed = 2;
	
	protected enum State{Idle, Walk, Attack, AttackShot, Damige, HeadDamige, Dead}
	
	protected Vector3 pointStart;
	protected Vector3 pointMid;
	protected Vector3 pointEnd;
	Vector3 pointPlayer = new Vector3(0,0,0);
	
	protected GameObject Coin;
	protected Transform ManMapping;
	protected GameObject WayPoint_GameManager;
	
	protected State zombieState;
	protected bool MovePl = false;
	protected bool shotAtt = false;
	
	
	protected int ran = 0;//spawn
	protected int ranAni = 0;//animation
	protected int zombieHealth = 100;
	protected int bulletDamige =0;
	
	
	protected void StarSetting(){
		Coin =Resources.Load("prefab_Coin") as GameObject;
		WayPoint_GameManager =GameObject.Find("GameManager");
		// Throws if no object named GameManager exists, since GetComponent is then called on null.
		bulletDamige = this.WayPoint_GameManager.GetComponent<GameManager>().GM_bulletDamige;
	}
	
	protected void RandomNum(int n){
		
		ran = Random.Range(1,10);
		
		
		float spawnPointX = Random.Range(-5,5);
		float midPointZ = Random.Range(7,20);
		float spawnPointY = 0;
		// n == 1 keeps the point at ground level; other values lift it 2.5 to 3.5 units.
		if(n==1)
		{spawnPointY = 0;}
		else
		{spawnPointY = Random.Range(2.5f,3.5f);}
		pointStart = new Vector3(spawnPointX,spawnPointY,midPointZ+10);
		pointMid = new Vector3(spawnPointX,spawnPointY,midPointZ);
		pointEnd = new Vector3(spawnPointX,spawnPointY,midPointZ);
		
		// Three of nine rolls (1, 3, 8) make the enemy shoot on arrival.
		if(ran == 1 || ran == 3|| ran == 8){
			shotAtt = true;
		}
		else{
			shotAtt = false;
		}
	}
	
	protected void MoveMid(int n){
		transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(pointMid - transform.position), Time.smoothDeltaTime *RotationSpeed);
		transform.Translate(Vector3.forward * Time.smoothDeltaTime * MoveSpeed); 
		// Arrival counts within three units, so the enemy turns before it reaches the exact point.
		if(Vector3.Distance(transform.position, pointMid) <3){
			if(shotAtt){
				transform.LookAt(pointPlayer);
				zombieState = State.AttackShot;
				ZombieSwitch();
			}else{
				MovePl = true;
				RandomNum(n);
			}
		} 
	}
	
	protected void MoveNext(int n){
		transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(pointEnd - transform.position), Time.smoothDeltaTime *RotationSpeed);
		transform.Translate(Vector3.forward * Time.smoothDeltaTime * MoveSpeed); 
		if(Vector3.Distance(transform.position, pointEnd) <3){
			// ran holds the roll made when leaving the middle point: 1 to 3 (three of nine) go
			// idle, and the rest reroll and return to MoveMid.
			if(ran<4)
			{
				zombieState = State.Idle;
				ZombieSwitch();
			}
			else
			{
				MovePl = false;
				RandomNum(n); 
			}
		} 
	}
	
	protected void ZombieSwitch(){
		switch(zombieState){
		case State.Idle:
			StartCoroutine("ZomIdle");
			break;
		case State.Walk:
			StartCoroutine("ZomWalk");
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
	}
}
