/*
 * Fades this sprite while an object tagged targetTag stays in its trigger. When the fade passes
 * targetStep, it runs a one-time finish: effect, sound, toggling listed objects and colliders, and
 * optionally destroying itself. OnTriggerStay2D feeds UpdateAlpha, which also keeps the attached
 * AudioSource playing; leaving the trigger, or the touching object going inactive, stops it.
 */
using UnityEngine;

public class DestroyWhenTouchTag : MonoBehaviour {
    public enum mode{
        GoToBIG,
        GoToSMALL
    }
    public string targetTag = "WaterKill";
    public bool JustDelOnMove = true;
    public float killStep = 0.01f;
    public float targetStep = 0.3f;
    public mode MyMode = mode.GoToSMALL;
    public bool DelThisOnDone = true;
    public GameObject wineffect;
    public AudioClip soundOnWin;
    public GameObject[] thing2ActiveOnDone;
    public GameObject[] thing2DisActiveOnDone;
    public GameObject[] thing2ColliderOnDone;
    public GameObject[] thing2ColliderOffDone;
    GameObject currentThing;
    Vector3 prePos;
    SpriteRenderer sr;
    bool isDone;
	// Use this for initialization
	void Start () {        
        sr = GetComponent<SpriteRenderer>();
	    isDone = false;
	}
	
	// Update is called once per frame
	void Update () {
        // Stops the sound once the last tagged object that touched this one has been deactivated.
        if (currentThing != null && !currentThing.activeSelf && audio != null)
        {
            audio.Stop();
        }
	}
    void OnTriggerStay2D(Collider2D other)
    {
        if(!enabled)
        {
            return;
        }
        if(other.gameObject.tag == targetTag)
        {
            currentThing = other.gameObject;
            Vector3 pos = other.transform.position;
            pos.z = 0;
            if (JustDelOnMove)
            {
                // With JustDelOnMove, alpha drops only on stay frames where the object moved more
                // than 0.1 units since the previous one, with z ignored; prePos starts at the
                // origin.
                if (Vector3.Distance(pos, prePos) > 0.1f)
                {
                    UpdateAlpha();
                }
            }
            else
            {
                UpdateAlpha();
            }
            prePos = pos;
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (!enabled)
        {
            return;
        }
        if(isDone)
        {
            return;
        }
        if (other.gameObject.tag == targetTag)
        {
            if (audio != null && audio.isPlaying)
            {
                
                audio.Stop();
            }
        }
    }
    void UpdateAlpha()
    {
        if(audio != null && !audio.isPlaying)
        {
            
            audio.Play();
        }
        if (isDone)
        {
            return;
        }
        Color c = sr.color;
        // In GoToSMALL with alpha 1, killStep 0.01 and targetStep 0.3, each step lowers alpha by
        // 0.01 and is written back while it stays at or above 0.3. The first value below 0.3 is
        // not written; it runs the finish instead.
        c.a -= killStep;
        
        if (checkDone(c.a))
        {
            sr.color = c;
        }
        else
        {
            isDone = true;
            if (wineffect != null)
            {
                Instantiate(wineffect, transform.position, Quaternion.identity);
            }
            if (soundOnWin != null)
            {
                AudioSource.PlayClipAtPoint(soundOnWin, Vector3.zero);
            }
            foreach (GameObject temp1 in thing2ActiveOnDone)
            {
                temp1.SetActive(true);
            }
            foreach (GameObject temp1 in thing2DisActiveOnDone)
            {
                temp1.SetActive(false);
            }
            foreach (GameObject temp1 in thing2ColliderOnDone)
            {
                temp1.collider2D.enabled = true;
            }

            foreach (GameObject temp1 in thing2ColliderOffDone)
            {
                temp1.collider2D.enabled = false;
            }
            if (DelThisOnDone)
            {
                Destroy(gameObject);
            }
        }
    }
    /// <summary>
    /// Returns true while the fade should continue: GoToSMALL while input is at or above
    /// targetStep, GoToBIG while it is at or below.
    /// </summary>
    bool checkDone(float input)
    {
        switch(MyMode)
        {
            case mode.GoToBIG:
                if(input <= targetStep)
                {
                    return true;
                }
                break;
            case mode.GoToSMALL:
                if (input >= targetStep)
                {
                    return true;
                }
                break;
        }
        return false;
    }
    /// <summary>
    /// Clears only isDone; the sprite's alpha and the objects toggled by the finish stay as they
    /// are.
    /// </summary>
    public void Reset()
    {
        isDone = false;
    }
    
}
