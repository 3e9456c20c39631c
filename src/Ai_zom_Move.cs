/*
 * Provides shared waypoint movement for enemy subclasses. RandomNum rolls a new target and whether
 * the enemy will shoot. MoveMid steers toward it and, on arrival, either enters AttackShot or sets
 * MovePl and rerolls, while MoveNext steers to pointEnd and rerolls. ZombieSwitch starts the
 * coroutine named for the current state, so each name must exist on the component's runtime type.
 */
using UnityEngine;

public class Ai_zom_Move : MonoBehaviour {
	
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
	protected int bulletDamige =0;
	
	
	protected void RandomNum(int n){
		
		// ran is 1 to 9; rolls 1, 3, 8 and 9 (four of nine) make the enemy shoot on reaching its
		// target.
		ran = Random.Range(1,10);
		
		
		float spawnPointX = Random.Range(-5,5);
		float midPointZ = Random.Range(7,20);
		float spawnPointY = 0;
		// n == 1 keeps the point on the ground; any other n lifts it 2.5 to 3.5 units.
		if(n==1)
		{spawnPointY = 0;}
		else
		{spawnPointY = Random.Range(2.5f,3.5f);}
		// pointStart sits ten units farther along z than the target, and pointMid equals pointEnd;
		// for example x = 2, z = 12 gives a start of (2, y, 22).
		pointStart = new Vector3(spawnPointX,spawnPointY,midPointZ+10);
		pointMid = new Vector3(spawnPointX,spawnPointY,midPointZ);
		pointEnd = new Vector3(spawnPointX,spawnPointY,midPointZ);
		
		if(ran == 1 || ran == 3 || ran == 8 || ran ==9){
			shotAtt = true;
		}
		else{
			shotAtt = false;
		}
	}
	
	protected void MoveMid(int n){
		transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(pointMid - transform.position), Time.smoothDeltaTime *RotationSpeed);
		transform.Translate(Vector3.forward * Time.smoothDeltaTime * MoveSpeed); 
		if(Vector3.Distance(transform.position, pointMid) <= 1f){
			if(shotAtt){
				// Faces the world origin before the shooting state starts.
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
		// Arrival clears MovePl and picks a fresh point, so the enemy keeps alternating between
		// MoveMid and MoveNext.
		if(Vector3.Distance(transform.position,pointEnd)<= 1f ){
			MovePl = false;
			RandomNum(n);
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
