/*
 * Tracks a base's health as a fixed number of hits. Each BaseDamige call costs 10 and shakes the
 * object while health remains; at zero it plays one of two randomly chosen death clips and then
 * destroys the object.
 */
using UnityEngine;
using System.Collections;

public class Base_TextPlan : MonoBehaviour {

	
	private Vector3 basePosition;
	private int baseHP = 100;
	private int ran = 1;
	
	public AnimationClip Dead_01;
	public AnimationClip Dead_02;
	
	public Animation baseAni;
	
	// Use this for initialization
	void Start () {
		// The integer range excludes 3, so ran is 1 or 2.
		ran = Random.Range(1,3);
		basePosition = transform.position;
	}
	
	void BaseDamige() {
		baseHP -= 10;
		// Starting from 100, the tenth hit reaches exactly 0 and starts BaseDead once. Later calls
		// push health below zero and are ignored.
		if(baseHP < 0)
			return;
		else if (baseHP == 0)
			StartCoroutine(BaseDead());
		else 
			StartCoroutine("BaseShake");
	}
	
	IEnumerator BaseShake() {
		// Four single-frame offsets whose x steps and y steps each sum to zero, so basePosition
		// ends back where it started.
		basePosition.x += 0.03f;
		basePosition.y -= 0.02f;
		transform.position = basePosition;		
		yield return 0;

		basePosition.x  -= 0.06f;
		basePosition.y  += 0.06f;
		transform.position = basePosition;
		yield return 0;
		
		basePosition.x += 0.04f;
		basePosition.y -= 0.05f;
		transform.position = basePosition;
		yield return 0;
		
		basePosition.x -= 0.01f;
		basePosition.y += 0.01f;
		transform.position = basePosition;
		yield return 0;
	}
	
	IEnumerator BaseDead() {	
		if(ran == 1) {
			baseAni.Play(Dead_01.name);
			yield return new WaitForSeconds(Dead_01.length);
		}
		else {
			baseAni.Play(Dead_02.name);
			yield return new WaitForSeconds(Dead_02.length);
		}
		Destroy(gameObject);
		
	}
	
	
	
}
