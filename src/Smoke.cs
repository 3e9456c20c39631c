/*
 * After timeOut seconds (0.5 by default), stops any child ParticleEmitter from emitting and sets
 * any child ParticleAnimator to autodestruct.
 */
using UnityEngine;

public class Smoke : MonoBehaviour 
{
    public float timeOut = 0.5f;

    public void Start() 
    {
        Invoke("KillObject", timeOut);
    }
    
    public void KillObject()
    {
        ParticleEmitter emitter = GetComponentInChildren<ParticleEmitter>();
        if(emitter != null)
        {
            emitter.emit = false;
        }
        
        ParticleAnimator animator = GetComponentInChildren<ParticleAnimator>();
        if(animator != null)
        {
            animator.autodestruct = true;
        }
    }
}
