/*
 * Scrolls this object's material texture vertically, offsetting it by -0.1 per second of game
 * time.
 */
using UnityEngine;

public class Sky : MonoBehaviour
{
    float skySpeed = -0.1f;
    void Start()
    {
    }
    void Update()
    {
        float offset = Time.time * skySpeed;
        transform.renderer.material.mainTextureOffset = new Vector2(0, offset);
    }
}
