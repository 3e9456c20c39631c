/*
 * Controls a boss-type zombie built on Ai_zom_Status. It starts at a fixed spot 16.5 units out in
 * z with 140 health, plays one of two opening clips, then walks or runs through two legs steered
 * by the base MoveMid and MoveNext. Depending on ran, its shot attack plays one of two clips or
 * none, and the second clip is followed by a BlackWindow message to damigeGUI. Damage arrives
 * through dmg_midPose, which picks a body-part clip, removes a fixed 10 health and starts the hit
 * reaction. Death plays a slowed clip, destroys the parent and reports ZomBossKill.
 */
using UnityEngine;
using System.Collections;

public class Ai_zombie_Mid : Ai_zom_Status {

	public bool dmg;
	
	public int Dwhat;

	private GameObject GameManager;
	
	public Animation _animation;
	
	private AnimationClip aniWalk ;
	private AnimationClip aniDmg ;
	
	public AnimationClip ani_opn01;
        public AnimationClip ani_opn02;
	
	public AnimationClip ani_idle01;
	public AnimationClip ani_idle02;
	
	public AnimationClip ani_Walk01;
	public AnimationClip ani_Walk02;
	public AnimationClip ani_Walk03;
	
	public AnimationClip ani_Run01;
	
	public AnimationClip ani_Shot01;
	public AnimationClip ani_Shot02;
	
	public AnimationClip ani_Dmg_Head;	
	public AnimationClip ani_Dmg_Breast;	
	public AnimationClip ani_Dmg_abdomen;	
	public AnimationClip ani_Dmg_leftHand;
	public AnimationClip ani_Dmg_rightHand;
	public AnimationClip ani_Dmg_leftFoot;
	public AnimationClip ani_Dmg_rightFoot;
	public AnimationClip ani_Die01;		
	
	public AudioClip sud_Fire01;
	
	public AudioClip sud_Dmg01;
	public AudioClip sud_Dmg02;
	public AudioClip sud_Die01;
	
	public GameObject damigeGUI;


	void Awake(){
		StarSetting();
		RandomNum(1);
		
		transform.position = new Vector3(0,0,16.5f);
		
		zombieHealth =140;
		ManMapping = transform.FindChild("mid_model");
		
		// Kept in its own field and used only to report the boss kill.
		this.GameManager = GameObject.Find("GameManager");		
		// ranAni 1..5 chooses the walk clip here (1-2, 3-4, 5), and later the opening and idle
		// clips (1-3 or 4-5).
		ranAni = Random.Range(1,6);	
		
		if(ranAni < 3){
			aniWalk = ani_Walk01;
		}else if (ranAni < 5)
		{
			aniWalk = ani_Walk02;
		}else {
			aniWalk = ani_Walk03;
		}
		
	}
	
	void Start(){

		StartCoroutine("Opn");
	}
	
	IEnumerator Opn()
	{
		if(ranAni <= 3){
			_animation[ani_opn01.name].wrapMode = WrapMode.ClampForever;
			_animation.Play(ani_opn01.name);
			yield return new WaitForSeconds(ani_opn01.length);
		}else 
		{
			_animation[ani_opn02.name].wrapMode = WrapMode.ClampForever;
			_animation.Play(ani_opn02.name);
			yield return new WaitForSeconds(ani_opn02.length);
		}
		
		zombieState = State.Walk;
		// Walk is set before ZombieSwitch so that the walk is what gets dispatched.
		ZombieSwitch();
		yield return null;
		
	}
	
	IEnumerator ZomIdle()
	{		
		if(ranAni <= 3){
			_animation[ani_idle01.name].wrapMode = WrapMode.Once;
			_animation.CrossFade(ani_idle01.name,0.2f);
			yield return new WaitForSeconds(ani_idle01.length);
		}else {
			_animation[ani_idle02.name].wrapMode = WrapMode.Once;
			_animation.CrossFade(ani_idle02.name,0.2f);
			yield return new WaitForSeconds(ani_idle02.length);
		} 
		
		// Clearing MovePl sends Update back to the first leg through MoveMid after the idle.
		MovePl = false;
		zombieState = State.Walk;

		ZombieSwitch();	
	}
	
	IEnumerator ZomWalk()
	{
		// ran 6 or below walks at speed 2, and any higher ran runs at 4.
		if(ran <= 6){
			_animation[aniWalk.name].wrapMode = WrapMode.Loop;
			_animation.CrossFade(aniWalk.name,0.2f);
			
			MoveSpeed = 2.0f;
			
		}else 
		{
			_animation[ani_Run01.name].wrapMode = WrapMode.Loop;
			_animation.CrossFade(ani_Run01.name,0.2f);
			
			MoveSpeed = 4;
		}		
		yield return null;
	}
	
	void Update () {
	
		if (zombieState == State.Walk && zombieHealth > 0){
				if (!MovePl)
				{
					MoveMid(1);					
				}else
					{	
						MoveNext(1);
					}
		}
	}
	
	
	
	IEnumerator AttackShot(){
		
		yield return new WaitForSeconds(0.4f);
		// ran 1 or 3 plays shot01, and ran 8 plays shot02 and then sends BlackWindow to damigeGUI.
		// Any other ran plays no clip and returns to Walk after the 0.4 s pause.
		if(ran == 1 || ran == 3){
			_animation[ani_Shot01.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(ani_Shot01.name);
		yield return new WaitForSeconds(ani_Shot01.length);
		}
		if (ran == 8)
		{
			_animation[ani_Shot02.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(ani_Shot02.name);
		yield return new WaitForSeconds(ani_Shot02.length);
		damigeGUI.SendMessage("BlackWindow",SendMessageOptions.DontRequireReceiver);
		}
		
		shotAtt = false;
		zombieState = State.Walk;
		ZombieSwitch();
	}
	
	
		/// <summary>
		/// Maps a body-part number to its clip: 1 head, 2 breast, 3 right hand, 4 left hand, 5
		/// right foot, 6 left foot, 7 abdomen. Any other number keeps the previous aniDmg.
		/// </summary>
		void dmg_midPose(int num) {
			switch (num){
				case 1:
					aniDmg = ani_Dmg_Head;
					break;
				case 2:
					aniDmg = ani_Dmg_Breast;
					break;
				case 3:
					aniDmg = ani_Dmg_rightHand;
					break;
				case 4:
					aniDmg = ani_Dmg_leftHand;
					break;
				case 5:
					aniDmg = ani_Dmg_rightFoot;
					break;
				case 6:
					aniDmg = ani_Dmg_leftFoot;
					break;
				case 7:
					aniDmg = ani_Dmg_abdomen;
					break;
			}
			
			// dmg_Body runs up to its first yield before health drops, but its check after the
			// wait sees the new value. With 140 health, the fourteenth call reaches 0 and leaves
			// the state Dead instead of returning to Walk.
			StartCoroutine("dmg_Body");		
			
			zombieHealth -=10;
			if(zombieHealth <= 0){
				zombieState = State.Dead;
				ZombieSwitch();
			}
				
		}
	
	IEnumerator dmg_Body () {	
		// The boss steps one unit back along its local z, then holds the damage clip and red tint
		// for the clip length.
		transform.Translate (0,0,-1);
		
		_animation[aniDmg.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(aniDmg.name);
		ManMapping.renderer.material.color = Color.red;
		yield return new WaitForSeconds(aniDmg.length);
		ManMapping.renderer.material.color = Color.white;
		
		if(zombieHealth > 1){
			zombieState = State.Walk;
			ZombieSwitch();
		}
	}
	
	IEnumerator ZomDead () {
		AudioSource.PlayClipAtPoint(sud_Die01 , transform.position);

		// The death clip plays at half speed and holds its last frame through the 4 s wait.
		_animation[ani_Die01.name].speed =0.5f;
		_animation[ani_Die01.name].wrapMode = WrapMode.ClampForever;
		_animation.Play(ani_Die01.name);
		
		yield return new WaitForSeconds(4.0f);
		// Destroy is deferred to the end of the frame, so ZomBossKill is still sent to the stored
		// GameManager.
		Destroy(transform.parent.gameObject);
		this.GameManager.SendMessage("ZomBossKill",SendMessageOptions.DontRequireReceiver);	
	}	
}
