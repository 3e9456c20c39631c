/*
 * An egg with 300 HP that loses 20 per BaseDamige call, so it breaks on the 15th hit. Each hit it
 * survives shakes it for four frames and then spawns one warm near its base. The breaking hit
 * spawns the dead impact and one warm, sends warmEggDelete to warmTree, and destroys the egg.
 */
using UnityEngine;
using System.Collections;

public class Obj_warmEgg : MonoBehaviour {

    private Vector3 basePosition;
    private Vector3 impectPosition;
    private Vector3 warmPosition;
    public SphereCollider _collider;

    public GameObject GameManager;
    public GameObject warmTree;
    public GameObject warm;
    public GameObject impect_Damige;
    public GameObject impect_Dead;
    private float wramPos;

    private int warmHp = 300;
    private int bulletDamige = 20;
    

	// Use this for initialization
	void Start () 
    {
        basePosition = transform.position;
        impectPosition = transform.position;
        impectPosition.z += -1;

        // Warms spawn 2 units toward -z from the egg, at ground level y = 0.
        warmPosition = basePosition + new Vector3(0, 0, -2);
        warmPosition.y = 0;
    }
    void BaseDamige()
    {
        warmHp = warmHp - bulletDamige;
        if (warmHp <= 0)
        {
            // The collider goes first, so later rays can no longer hit the dying egg.
            Destroy(_collider);
            BaseDead();
        }
        else
        {
            StartCoroutine("BaseShake");
        }
    }
    IEnumerator BaseShake()
    {
        // The four steps sum to zero on each axis: x is +0.03 - 0.06 + 0.04 - 0.01 and y is -0.02
        // + 0.06 - 0.05 + 0.01. Each shake therefore ends where it began.
        basePosition.x = basePosition.x + 0.03f;
        basePosition.y = basePosition.y - 0.02f;
        transform.position = basePosition;
        yield return 0;
        basePosition.x = basePosition.x - 0.06f;
        basePosition.y = basePosition.y + 0.06f;
        transform.position = basePosition;
        yield return 0;
        basePosition.x = basePosition.x + 0.04f;
        basePosition.y = basePosition.y - 0.05f;
        transform.position = basePosition;
        yield return 0;
        basePosition.x = basePosition.x - 0.01f;
        basePosition.y = basePosition.y + 0.01f;
        transform.position = basePosition;
        yield return 0;

        // Removes the previous jitter before adding the new one, so each warm lands within ±1.1 of
        // the base x instead of drifting further away.
        warmPosition.x -= wramPos;
        wramPos = Random.Range(-1.1f, 1.1f);
        warmPosition.x += wramPos;
        Instantiate(warm, warmPosition, Quaternion.identity);
    }
    void BaseDead()
    {
        Instantiate(impect_Dead, impectPosition, Quaternion.identity);
        //GameDamige
        Instantiate(warm, warmPosition, Quaternion.identity);
        warmTree.SendMessage("warmEggDelete", SendMessageOptions.DontRequireReceiver);
        Destroy(gameObject);
    }


}
