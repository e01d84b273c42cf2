/*
 * Wraps this object's Animator with public calls that set its integer parameters, switch it off,
 * destroy the object and play or stop sound. Start caches the Animator and applies speed, so it
 * must run before the other methods.
 */
using UnityEngine;

public class AnimationSetValue : MonoBehaviour {
    public int nextStepID;
    Animator ani;
    public AudioClip sound;
    public float speed = 1;
	public void Start () {
        ani = GetComponent<Animator>();
        ani.speed = speed;
	}
    public void setIntValue(string key,int value)
    {
        ani.SetInteger(key, value);
    }
   
    public void setStageValue(int value)
    {
        ani.SetInteger("stage", value);
    }
    public void setManuelStageValue()
    {
        ani.SetInteger("stage", nextStepID); 
    }
    public void Disable()
    {
        ani.enabled = false;  
    }
    public void DestroyItself()
    {
        Destroy(gameObject); 
    }
    /// <summary>
    /// Uses the clip at this object's position if one is set, otherwise the attached AudioSource;
    /// StopSound touches only that attached source.
    /// </summary>
    public void PlaySound()
    {
        if(sound == null)
        {
            if(audio != null)
            {
                audio.Play();
            }
        }
        else
        {
            AudioSource.PlayClipAtPoint(sound, transform.position);
        }
    }
    public void StopSound()
    {
        if(sound == null && audio != null)
        {
            audio.Stop();
        }
    }
}
