/*
 * A tree with 600 HP that loses 20 per BaseDamige call, so it falls on the 30th hit. It gets a
 * random yaw at Start. Each hit it survives shakes it with a zero-sum offset. The final hit
 * removes its collider and plays the dead impact, then spawns five warms one frame apart unless
 * warmEggDelete has arrived. The tree destroys itself 0.5 s later.
 */
using UnityEngine;
using System.Collections;

public class Obj_warmTree : MonoBehaviour {

    private Vector3 basePosition;
    private Vector3 impectPosition;
    private Vector3 warmPosition;
    public BoxCollider _collider;

    public Transform GameManager;
    public GameObject warm;
    public GameObject impect_Damige;
    public GameObject impect_Dead;

    private int warmHp = 600;
    private int bulletDamige = 20;
    /// <summary>
    /// Stays true until an egg calls warmEggDelete. Only while it is true does the tree's death
    /// spawn warms.
    /// </summary>
    private bool warmEgg=true;

    
    void Start()
    {
        basePosition = transform.position;
        impectPosition = transform.position;
        impectPosition.y += 1;
        impectPosition.z += -1;

        int rotNum = Random.Range(0, 360);
        gameObject.transform.Rotate(0, rotNum, 0);

        warmPosition = basePosition + new Vector3(0, 0, -2);
        warmPosition.y = 0;
    }
    void BaseDamige()
    {

        warmHp = warmHp - bulletDamige;
        if (warmHp <= 0)
        {

            // Destroying the collider first stops further hits from starting a second BaseDead.
            Destroy(_collider);
            StartCoroutine(BaseDead());
        }
        else
        {
            
            StartCoroutine("BaseShake");
        }
    }
    IEnumerator BaseShake()
    {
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
    }
    void warmEggDelete()
    {
        this.warmEgg = false;
    }
    IEnumerator BaseDead()
    {
        Instantiate(impect_Dead, impectPosition, Quaternion.identity);
        int wramNum = 0;
        float wramPos = 0;
        // Spawns five warms, one per frame, only if no egg has reported its removal.
        if (warmEgg)
        {
            while (wramNum < 5)
            {
                yield return 0;
                // Undoes the previous jitter and adds one new random value to both x and z. Each
                // warm therefore lies on a diagonal within ±1.1 of the base spawn point.
                warmPosition.x -= wramPos;
                warmPosition.z -= wramPos;
                wramPos = Random.Range(-1.1f, 1.1f);
                warmPosition.x += wramPos;
                warmPosition.z += wramPos;
                Instantiate(warm, warmPosition, Quaternion.identity);
                wramNum++;
            }
        }



        // The object lasts 0.5 s after the last warm before Destroy.
        yield return new WaitForSeconds(0.5f);
        
        Destroy(gameObject);
    }

}
