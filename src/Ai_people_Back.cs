/*
 * Moves a walking person first to WayPoint1 and then toward WayPoint_Player, and removes it when
 * it arrives; rocket hits lower its health, play a hit reaction and finally a death. Update does
 * the walking every frame unless dmgPose or IsSearch is set. The attribute class declared here is
 * empty and ignores the type it is given.
 */
using UnityEngine;
using System.Collections;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute {
    public MonoPInvokeCallbackAttribute (System.Type type){
    }
}

public class Ai_people_Back : MonoBehaviour {
	
	public GameObject WayPoint1;		// 이동할 목표 
	public GameObject WayPoint_Player;	// PLAYER 
	public GameObject ManMapping;		// 몸체 오브젝트 
	private bool IsWayPoint = false;	// target에 도착 했는지 판단하는 변수
		
	private bool IsSearch = false; 		// Player Find 
	
	public float MoveSpeed = 2.0f;
	public float RotationSpeed = 2.0f;
	
	public int Health = 60;
	
	public bool dmgPose = false; 
		
	public GameObject Target ; 
	public int Dwhat;
	int ran;
	
	public Animation _animation;
	public AnimationClip walk01Animation;
	public AnimationClip walk02Animation;
	public AnimationClip walk03Animation;
	public AnimationClip dmg_01Animation;
	public AnimationClip die_01Animation;
	
	public AudioClip sudDmg1, sudDie1, sudEnd;

	// Use this for initialization
	void Start () {
		// ran is 1 to 7: 1 to 5 use walk01 at speed 2, 6 uses walk02 at speed 2, and 7 uses walk03
		// at speed 4.
		ran = Random.Range(1,8);
		int ra = Random.Range(1,4); 
		
		// ra is 1 to 3, so one of three numbered textures is loaded from Resources by name.
		this.transform.renderer.material.mainTexture = Resources.Load("people_0"+ ra) as Texture2D; 

		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Health > 0){
			
		    if(dmgPose == false && IsSearch == false){
			
			if(ran <= 5){
				_animation[walk01Animation.name].wrapMode = WrapMode.Loop;
				_animation.CrossFade(walk01Animation.name, 0.2f);
				MoveSpeed = 2;
				WayPointMove();
			}
			else if (ran == 6){
				_animation[walk02Animation.name].wrapMode = WrapMode.Loop;
				_animation.CrossFade(walk02Animation.name, 0.2f);
				MoveSpeed = 2;
				WayPointMove();
			}else{
				_animation[walk03Animation.name].wrapMode = WrapMode.Loop;
				_animation.CrossFade(walk03Animation.name,0.2f);
				MoveSpeed = 4;
				WayPointMove();
			}
			
		}
			
	} // Health 
	}
	
	public void WayPointMove() {  // 사람 이동 루틴 
		if(IsWayPoint == false){
			// A Slerp factor of 1 points the person straight at WayPoint1 on every frame, while
			// the second leg turns toward the player a little at a time.
			transform.rotation = Quaternion.Slerp(
				transform.rotation,
				Quaternion.LookRotation(WayPoint1.transform.position - transform.position),
				1.0f);
			transform.Translate(Vector3.forward * Time.smoothDeltaTime * MoveSpeed);
			if(Vector3.Distance (transform.position, WayPoint1.transform.position) <= 0.5f) {
				IsWayPoint = true; // 목표지점 도착 처리 
			}
		}else{  // 목표지점에 도착시 
			transform.rotation = Quaternion.Slerp(
				transform.rotation,
				Quaternion.LookRotation(WayPoint_Player.transform.position - transform.position),
				Time.smoothDeltaTime * RotationSpeed);
			
			transform.Translate(Vector3.forward * Time.smoothDeltaTime * MoveSpeed); // TARGET이 설정된 위치로 이동 
			if(Vector3.Distance (transform.position, WayPoint_Player.transform.position) <= 1.0f) {
				WayPointEnd();
			}
		}
			
	}
	
	
	public void OnCollisionEnter(Collision collision) { // 로켓과 닿을때 
		
		if(collision.transform.tag == "Rocket"){
			Bomb ro = collision.gameObject.GetComponent<Bomb>();
			// The float damage is cut to a whole number before it is subtracted.
			float n = ro.getDamage();
			
			
			Health -= (int)n;
			// The reaction only starts when health lands exactly on 40, for example after one
			// 20-damage rocket from 60.
			if(Health == 40){
				StartCoroutine(dmg_01());
				dmgPose = true;
			}
			
			if(Health <= 0){
				Health = 0;
				transform.Translate(0f,0f, -1f);
				// Removing the collider stops later rockets from running the death again.
				Destroy(collider);
				StartCoroutine(die_01()); 
			}
		} 
		
	}
	
	IEnumerator dmg_01() {
		
		_animation[dmg_01Animation.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(dmg_01Animation.name);
		
		AudioSource.PlayClipAtPoint(sudDmg1, transform.position);
		// The hit knocks the person 2 units back along their own z axis.
		transform.Translate(0f,0f, -2f);
		
		// The loop runs only once: one red flash of 0.05 s and then 0.05 s of white.
		for(int i = 1; i <= 1; i++){
			ManMapping.renderer.material.color = Color.red;
			yield return new WaitForSeconds(0.05f);
			ManMapping.renderer.material.color = Color.white;
			yield return new WaitForSeconds(0.05f);
		}
		
		yield return new WaitForSeconds(dmg_01Animation.length);
		// Walking starts again only after the flash plus one full clip length.
		dmgPose = false;
	}
	
	IEnumerator die_01() {
		_animation[die_01Animation.name].speed = 0.5f;
		_animation[die_01Animation.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(die_01Animation.name);
		
		yield return new WaitForSeconds(4.0f);
		Destroy(transform.parent.gameObject);
	}
	
	void WayPointEnd(){
		// PlayClipAtPoint plays from its own temporary object, so the sound goes on after the
		// parent is destroyed.
		AudioSource.PlayClipAtPoint(sudEnd, transform.position);
		Destroy (transform.parent.gameObject);
	}
	
}
