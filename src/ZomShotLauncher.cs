/*
 * Fires rockets. ZomShot spawns the ConstantForce prefab at the launcher, pushes it, gives its
 * Bomb the damage, adds smoke, and keeps it from colliding with the owner. Shots are spaced by a
 * reload time that the caller passes in. With counted ammo, each shot spends one round, and Update
 * starts a two-second Reload when the ammo is empty. OnGUI shows a notice while reloading.
 */
using UnityEngine;
using System.Collections;

public class ZomShotLauncher : MonoBehaviour
{
	public float speed = 10f;
	public GameObject smoke;
	public Transform smokePosition;
	public ConstantForce rocketConstant;
	public int ammoCount = 20;
	float lastShot;
	bool b_isCountAmmon;
	public float hitDamage = 20f;
	Transform rocketPrefab;
	Bomb rocket;
	bool ReloadText;
	
	/// <summary>
	/// An ammoCount of -1 set in the inspector means unlimited shots with no reloading.
	/// </summary>
	public void Awake ()
	{
		//포탄 수가 -1이면 무한대 이기 때문에 체크한다.
		if (ammoCount == -1) {
			b_isCountAmmon = false;
		} else {
			b_isCountAmmon = true;
		}
	}
	
	public void Update ()
	{
		// The ReloadText check stops a new Reload from starting every frame while one is already
		// waiting.
		if (b_isCountAmmon && ammoCount <= 0 && !ReloadText) {		//다시 쏘기전  재장전
			StartCoroutine (Reload ());
		}
	}
	
	public void ZomShot (float _reloadTime)
	{
		//포탄이 있고 재장탄 시간이 되었ㅇ르때
		if (b_isCountAmmon) {
			// For example, with a reload time of 0.5 and the last shot at 10.0, the next shot
			// fires only after 10.5.
			if (Time.time > _reloadTime + lastShot && ammoCount > 0) {
				rocketPrefab = (Instantiate (rocketConstant, transform.position, transform.rotation) as ConstantForce).transform;
				// The force is applied along world Z, not along the launcher's facing.
				rocketPrefab.rigidbody.AddForce (0, 0, speed);
				rocket = rocketPrefab.gameObject.GetComponent< Bomb > ();
				rocket.setDamage (hitDamage);
				Instantiate (smoke, smokePosition.position, smokePosition.rotation);
				// The counted branch ignores the root's collider, while the unlimited branch
				// ignores the parent's.
				Physics.IgnoreCollision (rocketPrefab.collider, transform.root.collider);
				lastShot = Time.time;
				ammoCount--;
			}
		} else {
			if (Time.time > _reloadTime + lastShot) {
				rocketPrefab = (Instantiate (rocketConstant, transform.position, transform.rotation) as ConstantForce).transform;
				rocketPrefab.rigidbody.AddForce (0, 0, speed);
				rocket = rocketPrefab.gameObject.GetComponent< Bomb > ();
				rocket.setDamage (hitDamage);
				Instantiate (smoke, smokePosition.position, smokePosition.rotation);
				Physics.IgnoreCollision (rocketPrefab.collider, transform.parent.collider);
				lastShot = Time.time;
			}
		}
	}
	
	public IEnumerator Reload ()
	{
		ReloadText = true;
		yield return new WaitForSeconds (2);
		// The magazine always refills to 20, whatever ammoCount started at.
		ammoCount = 20; 
		ReloadText = false;
	}
	
	public void OnGUI ()
	{
		if (ReloadText) {
			GUI.Box (new Rect (Screen.width / 2, Screen.height / 2, 100, 25), "");
			GUI.Label (new Rect (Screen.width / 2, Screen.height / 2, 90, 25), " ----ReLoad!!----");
		}
	}
}
