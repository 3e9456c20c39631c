/*
 * Moves a zombie between two alternating waypoints, walking or running by a random roll, and
 * switches to shooting or close attack as it nears Target. Update reads the dmgPose, IsSearch and
 * b_isShotting flags to choose what to do each frame: a stagger freezes it, a nearby target starts
 * Attack, and otherwise it moves. Search sets those flags after every movement step. Rocket
 * collisions lower Health and start staggers or the death routine.
 */
using UnityEngine;
using System.Collections;

public class Backup_airmonAni : MonoBehaviour {

	public 	GameObject WayPoint1, WayPoint_Player;
	public 	int opn;
	public 	bool IsWayPoint, IsSearch, dmgPose;
	public 	GameObject Target;
	
	public 	int Dwhat;
	
	private bool b_isShotting;
	
	public 	GameObject RocketLauncher;
	
	public 	float MoveSpeed = 3.0f, RotationSpeed = 2.0f, MaxDelay = 50.0f, 	CurrentDelay, dmgDelay;
	
	
	private int ran;
	
	public	int Health = 10;
	
		public Animation	_animation;
	public	AnimationClip	idleAnimation;
	public	AnimationClip	walkAnimation;
	public	AnimationClip	runAnimation;
	public	AnimationClip	shotAnimation;
	public	AnimationClip	dmg_01Animation;
	public AnimationClip die_01Animation;
			
	void Start() {
		CurrentDelay = MaxDelay;
		dmgDelay = MaxDelay;
		// ran is 1 to 9. Values 1 to 6 walk; 7 to 9 run at speed 5 and are the only values that
		// fire while approaching.
		ran = Random.Range(1, 10);
		
				
		// opn 0 loops the idle clip; values 1 to 3 play an opening clip through the built-in
		// animation component instead of _animation.
		if(opn == 0) {
			_animation[idleAnimation.name].wrapMode = WrapMode.Loop;
			_animation.CrossFade(idleAnimation.name, 0.6f);
		}
		
		if(opn == 1) 
			animation.Play("opn_01");
		if(opn == 2) 
			animation.Play("opn_02");
		if(opn == 3) 
			animation.Play("opn_03");
	}
			
	void Update() {
		if(Health <= 0)
			die_01();
		if(Health > 0) {
			// While a stagger coroutine holds dmgPose, the zombie neither moves nor attacks.
			if(dmgPose)
				return;
				
			if(!dmgPose) {
				if(!IsSearch){
					if(!b_isShotting) {
						if(ran <= 6) {
							_animation[walkAnimation.name].wrapMode = WrapMode.Loop;
							_animation.CrossFade(walkAnimation.name, 0.6f);
							WayPointMove();
							}
						if(ran >= 7) {
							_animation[runAnimation.name].wrapMode = WrapMode.Loop;
							_animation.CrossFade(runAnimation.name, 0.6f);
							MoveSpeed = 5.0f;
							WayPointMove();
						}
					}
				}
				else
					StartCoroutine(Attack());
			}
		}
	}
			
	// 진행방향으로 회전하고 이동하는 부분입니다.
	public void WayPointMove(){
		// The leg toward WayPoint1 snaps the rotation outright (factor 1), while the leg toward
		// WayPoint_Player turns gradually. Each arrival within 0.5 units flips to the other leg.
		if(!IsWayPoint){
			// 목적지와 현재 위치의 각도를 구해 회전
		transform.rotation = Quaternion.Slerp(transform.rotation, 
		Quaternion.LookRotation(WayPoint1.transform.position - transform.position), 1.0f);
			
			
		// 목적지 방향으로 이동
		transform.Translate(Vector3.forward * Time.smoothDeltaTime * MoveSpeed);

		if(Vector3.Distance(transform.position, WayPoint1.transform.position) <= 0.5f)
			IsWayPoint = true;
		}
		else{
			transform.rotation = Quaternion.Slerp(transform.rotation, 
			Quaternion.LookRotation(WayPoint_Player.transform.position - transform.position), 
			Time.smoothDeltaTime * RotationSpeed);
			
			transform.Translate(Vector3.forward * Time.smoothDeltaTime * MoveSpeed);
			
			if(Vector3.Distance(transform.position, WayPoint_Player.transform.position) <= 0.5f)
				IsWayPoint = false;
		}
		Search();
	}
	
	public void Search () {
		float distance = Vector3.Distance(Target.transform.position, transform.position);
		// A running zombie within 10 units fires once. b_isShotting pauses movement, and setting
		// ran to 1 turns it into a walker so it does not fire again.
		if (distance <= 10f && ran >= 7) {
			b_isShotting = true;
			StartCoroutine(WaitForShot());
			IsSearch = false;
			ran = 1;
		}
		// Within 1 unit, IsSearch makes Update start Attack on later frames.
		if (distance <= 1) {
			IsSearch = true;
		}
	}

	IEnumerator WaitForShot() {
		_animation[shotAnimation.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(shotAnimation.name);
		
		// Sends the shot clip's length with ZomShot to this object and its children, then blocks
		// movement until the clip ends.
		BroadcastMessage("ZomShot", shotAnimation.length);
		
		yield return new WaitForSeconds(shotAnimation.length);
	
		b_isShotting = false;
	}
	
	public IEnumerator Attack() {
		// 전투 방식을 달리기로 변경
		_animation.Play(runAnimation.name);
		
		float distance = Vector3.Distance(Target.transform.position, transform.position);
		// Moving beyond 0.8 units clears IsSearch and returns Update to waypoint movement. While
		// IsSearch stays set, Update starts a new Attack every frame.
		if(distance > 0.8f)
			IsSearch = false;
			
		// 6key 발사
		BroadcastMessage("ZomShot", shotAnimation.length);
		
		yield return new WaitForSeconds(runAnimation.length);
	}
			
	public void OnCollisionEnter(Collision collision) {
		// 만일 충돌한 놈이 로켓이면
		if(collision.transform.tag == "Rocket"){
			Health = Health - 1;
			// Starting from 10 health, each rocket costs 1, with staggers at 8, 5 and 3 and death
			// at 0.
			if(Health == 8) {
				StartCoroutine(dmg_01());
				dmgPose = true;
			}
			if(Health == 5) {
				StartCoroutine(dmg_01());
				dmgPose = true;
			}
			if(Health == 3) {
				StartCoroutine(dmg_01());
				dmgPose = true;
			}
			
			if(Health <= 0) {
				StartCoroutine(die_01());
				// Pushes the zombie back 5 units and removes its collider as the death routine
				// starts.
				transform.Translate(0, 0, -5f);
				Destroy(collider);
			}
		}
	
	
	}
	
	IEnumerator dmg_01 () {
		_animation[dmg_01Animation.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(dmg_01Animation.name);
		// Pushes back 2 units and keeps dmgPose set for the length of the clip.
		transform.Translate(0, 0, -2f);
		yield return new WaitForSeconds(dmg_01Animation.length);
		dmgPose = false;
	}
	
	IEnumerator die_01() {
		_animation[die_01Animation.name].speed = 0.5f;
		_animation[die_01Animation.name].wrapMode = WrapMode.ClampForever;
        _animation.Play(die_01Animation.name);
        
        yield return new WaitForSeconds(4);
        // Destroys the parent object four seconds after the half-speed death clip starts.
        Destroy(transform.parent.gameObject);
		
	}
}
