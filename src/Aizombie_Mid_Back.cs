/*
 * Runs a zombie by per-frame counters instead of timers. ran picks one of nine behaviours (idle,
 * walk, run or one of two attacks), and ranran counts CurrentDelay down on each call and rolls a
 * new behaviour when it reaches zero. Outside code sets dmg and Dwhat to start a knockback, which
 * Damage plays out using dmgDelay, the same counter Attack_02 uses to space its shots. Because
 * every counter counts frames, durations depend on the frame rate.
 */
using UnityEngine;

public class Aizombie_Mid_Back : MonoBehaviour {
	private AudioClip sudFire;
	public AudioClip sudDmg1;
	public AudioClip sudDmg2;
	public AudioClip sudDmg3;
	public AudioClip sudDie1;
	
	public 	GameObject WayPoint1, WayPoint_Player;
	public 	GameObject Target;
	public GameObject HitPointUI;
	public	AnimationClip die_01;	
	public ZomShotLauncher RocketLauncher;
	private	float MoveSpeed = 2.0f, RotationSpeed = 1;
	public 	float MaxDelay = 50.0f,
				CurrentDelay, dmgDelay;
	public	int Health = 8, opn;
	public bool dmg;
	public int Dwhat;
	bool IsWayPoint;
	int ran;
			
	public void Start() {
		CurrentDelay = MaxDelay;
		dmgDelay = MaxDelay;
		// Integer Random.Range excludes the top value, so ran is 1 to 9.
		ran = Random.Range(1, 10);
	}
			
	public void Update() {
		if(Health <= 0)
			zombieDead();
		if(Health > 0){
			// Damage may clear dmg in the same frame, and when it does, the normal behaviour below
			// also runs in that frame.
			if(dmg)
				Damage();
			if(!dmg){
				if(ran == 1){
					animation.CrossFade("idle_01", 0.2f);
					ranran();
				}
				if(ran == 2){
					animation.CrossFade("idle_01", 0.2f);
					ranran();
				}
				if(ran == 3){
					animation.CrossFade("idle_01", 0.2f);
					ranran();
				}
				if(ran == 4){
					animation.CrossFade("idle_02", 0.2f);
					ranran();
				}
				if(ran == 5){
					animation.Play("walk_01");
					WayPointMove();
				}
				if(ran == 6){
					animation.Play("run_01");
					MoveSpeed = 4f;
					WayPointMove();
				}
				if(ran == 7){
					animation.CrossFade("idle_01", 0.2f);
					ranran();
				}
				if(ran == 8)
					Attack_01();
				if(ran == 9)
					Attack_02();
			}
			
		}
	}

	/// <summary>
	/// With MaxDelay at 50, an idle or walk state lasts about 50 calls before a new ran is rolled.
	/// The roll can repeat the current value.
	/// </summary>
	public void ranran () {
		CurrentDelay --;
		if(CurrentDelay <= 0) {
			int tan = Random.Range(1, 10);
			ran = tan;
			CurrentDelay = MaxDelay;
		}
	}
			
	public void Damage() {
		// Dwhat 1 to 4 picks the hit clip and sound (4 has no sound), and each frame pushes the
		// zombie back along its local -z.
		if(Dwhat == 1){
			animation.Play("dmg_01");
			AudioSource.PlayClipAtPoint(sudDmg1, transform.position);
			transform.Translate(0,0,-1 * Time.smoothDeltaTime * MoveSpeed);
		}
		if(Dwhat == 2){
			animation.Play("dmg_02");
			AudioSource.PlayClipAtPoint(sudDmg2, transform.position);
			transform.Translate(0,0,-1 * Time.smoothDeltaTime * MoveSpeed);
		}
		if(Dwhat == 3){
			animation.Play("dmg_03");
			AudioSource.PlayClipAtPoint(sudDmg3, transform.position);
			transform.Translate(0,0,-1 * Time.smoothDeltaTime * MoveSpeed);
		}
		if(Dwhat == 4){
			animation.Play("dmg_04");
			transform.Translate(0,0,-1 * Time.smoothDeltaTime * MoveSpeed);
		}
		// The knockback ends after MaxDelay calls, which clears dmg and Dwhat and refills
		// dmgDelay.
		dmgDelay --;
		if(dmgDelay <= 0){
			dmg = false;
			Dwhat = 0;
			dmgDelay = MaxDelay;
		}
	}
	
	// 진행방향으로 회전하고 이동하는 부분입니다.
	public void WayPointMove(){
		// Alternates between WayPoint1 and WayPoint_Player, flipping IsWayPoint on arrival within
		// 0.5 units. The speed set on arrival (2, then 1) is overwritten every frame while ran is
		// 6.
		if(!IsWayPoint){
			// 목적지와 현재 위치의 각도를 구해 회전
		transform.rotation = Quaternion.Slerp(transform.rotation, 
		Quaternion.LookRotation(WayPoint1.transform.position - transform.position), 
		Time.smoothDeltaTime * RotationSpeed);

		// 목적지 방향으로 이동
		transform.Translate(Vector3.forward * Time.smoothDeltaTime * MoveSpeed);

		if(Vector3.Distance(transform.position, WayPoint1.transform.position) <=0.5f)
			{
		transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(Target.transform.position - transform.position), 
		Time.smoothDeltaTime * RotationSpeed);
				MoveSpeed = 2.0f;
				IsWayPoint = true;
			}
		}
		if(IsWayPoint){
			// 목적지와 현재 위치의 각도를 구해 회전
		transform.rotation = Quaternion.Slerp(transform.rotation, 
		Quaternion.LookRotation(WayPoint_Player.transform.position - transform.position), 
		Time.smoothDeltaTime * RotationSpeed);

		// 목적지 방향으로 이동
		transform.Translate(Vector3.forward * Time.smoothDeltaTime * MoveSpeed);

		if(Vector3.Distance(transform.position, WayPoint_Player.transform.position) <=0.5f)
			{
		transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(Target.transform.position - transform.position), Time.smoothDeltaTime * RotationSpeed);
				MoveSpeed = 1.0f;
				IsWayPoint = false;
			}
		}
		// Walking also counts down CurrentDelay, so a walk ends the same way an idle does.
		ranran();
	}

	// 공격 애니메이션 출력문------------------------
	public void Attack_01(){
			animation.CrossFade("attk_01", 0.5f);
		// A slerp factor of 1 snaps the zombie straight to face Target.
		transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(Target.transform.position - transform.position), 1.0f);
			
			// 50 / 0.65 gives about 77 frames before the ZomAttk broadcast. ranran then still sees
			// a non-positive counter, so it rolls a new ran and refills it, and each Attack_01 run
			// ends after one hit.
			CurrentDelay -= 0.65f;
			
			if(CurrentDelay <= 0){
				BroadcastMessage("ZomAttk");
				ranran();
				CurrentDelay = MaxDelay;
			}
	}
	public void Attack_02(){
		animation.CrossFade("attk_02", 0.5f);
		
		transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(Target.transform.position - transform.position), 1.0f);
			// A new ran is rolled after about 278 frames (50 / 0.18), while dmgDelay fires a shot
			// about every 167 frames (50 / 0.3).
			CurrentDelay -= 0.18f;

			if(CurrentDelay <= 0){
				
				ranran();
				CurrentDelay = MaxDelay;
			}
			
			dmgDelay -= 0.3f;
			if(dmgDelay <= 0){
				// Reload time 0: the frame counter above spaces the shots. Boxed, so the zero is not
				// taken for a SendMessageOptions value.
				BroadcastMessage("ZomShot", (object)0f);
				dmgDelay = MaxDelay;
			}
			
	}
	
	public void zombieDead() {
			die_01.wrapMode = WrapMode.ClampForever;
			animation.Play(die_01.name);
			AudioSource.PlayClipAtPoint(sudDie1, transform.position);
			// The object is destroyed about 143 frames (50 / 0.35) after Health reaches zero.
			CurrentDelay -= 0.35f;
			if(CurrentDelay <= 0){
				CurrentDelay = MaxDelay;
				Destroy(gameObject);
			}
				
	}
}
