/*
 * Makes a bubble blink: Start hides it and, for about half of the bubbles, loops a flash after a
 * random pause.
 */
using UnityEngine;
using System.Collections;

public class TextBubble : MonoBehaviour
{
	AudioClip sudHelp1;

	float alpha = 0.5f;

	void Start ()
	{
		transform.renderer.material.color = new Vector4 (1f, 1f, 1f, 0);
		// The integer Range excludes its upper bound, so this gives 1 or 2.
		int tempAlpha = Random.Range (1, 3);
		alpha = Random.Range (0.5f, 1.7f);

		if (tempAlpha == 1) {
			StartCoroutine ("Bubble");
		}
	}

	void Update ()
	{

	}

	IEnumerator Bubble ()
	{
		while(true)
		{
		// alpha holds the pause in seconds, not an opacity.
		yield return new WaitForSeconds (alpha);
		transform.renderer.material.color = new Vector4 (1f, 1f, 1f, 1f);
		yield return new WaitForSeconds (0.5f);
		transform.renderer.material.color = new Vector4 (1f, 1f, 1f, 0.5f);
		yield return new WaitForSeconds (0.1f);
		transform.renderer.material.color = new Vector4 (1f, 1f, 1f, 0f);
		}
	}	
}
