/*
 * Plays the gun's shot clip once and holds its final frame when Ani_GunShot runs.
 */
using UnityEngine;
using System.Collections;

public class WeaponAni : MonoBehaviour {

	public Animation gunAni;
	public AnimationClip weapon_shot;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void Ani_GunShot () {
		StartCoroutine ("aa");
	}
	
	IEnumerator aa () {
		// ClampForever keeps the last pose instead of rewinding.
		gunAni[weapon_shot.name].wrapMode = WrapMode.ClampForever;
		gunAni.Play (weapon_shot.name);
		
		yield return new WaitForSeconds (weapon_shot.length);
	}
}
