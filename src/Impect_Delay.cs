/*
 * Destroys its own GameObject delayTime seconds after Start, 0.1 s by default.
 */
using UnityEngine;

public class Impect_Delay : MonoBehaviour {


    public float delayTime = 0.1f;
	// Use this for initialization
	void Start () 
    {
        Invoke("Dess", delayTime);
	}
	private void Dess()
    {
        Destroy(gameObject);
    }

	
}
