/*
 * Plays and stops this object's AudioSource from its position and its trigger contacts. After
 * delayStart seconds GetReady unlocks every handler. Update then stops the sound whenever the
 * object sits exactly at its start spot, read from a Drag component when there is one, and with
 * justPlayOnDrag plays it once the object has moved. With playoundOnTrigger, staying inside a
 * trigger tagged targetName plays it, while leaving that trigger or disabling this collider stops
 * it, and releasing the mouse after the delay always stops it.
 */
using UnityEngine;

public class DragSound : MonoBehaviour {

    public string targetName = "Dust";

    public bool justPlayOnDrag;
    public bool playoundOnTrigger;

    public float delayStart;
    bool isReady;
    Vector3 startPos;
    Drag drag;



	// Use this for initialization
	void Start () {
        isReady = false;
        startPos = transform.localPosition;
        drag = GetComponent<Drag>();
        Invoke("GetReady", delayStart);
       
	}

    void GetReady ()
    {
        isReady = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (!isReady)
        {
            return;
        }
        if(drag!=null)
        {
            // Read every frame so that a start point changed by Drag.setStartPoint or
            // Drag.ReUpdate is followed here too.
            startPos = drag.getStartPos();
        }
        
        // The test is exact equality, so the sound keeps playing until Drag snaps the object fully
        // back onto its start point.
        if (transform.localPosition==startPos)
        {
            if(audio!=null)
            {
                audio.Stop();
            }
        }
        else
        {
            if (justPlayOnDrag && audio != null && !audio.isPlaying)
            {
                audio.Play();
            }
        }

        if (playoundOnTrigger && collider2D != null && !collider2D.enabled)
        {
            if(audio!=null)
            {
                audio.Stop();
            }
        }
	}

    void OnTriggerStay2D (Collider2D other)
    {
        if (!isReady)
        {
            return;
        }
        if(playoundOnTrigger && other.tag==targetName)
        {
            if (audio != null && !audio.isPlaying)
            {
                if (other.enabled)
                {
                    audio.Play();
                }
                else
                {
                    audio.Stop();
                }
            }
        }
    }

    void OnTriggerExit2D (Collider2D other)
    {
        if (!isReady)
        {
            return;
        }
        if(playoundOnTrigger && other.tag==targetName)
        {
            if (audio != null)
            {
                audio.Stop();
            }
        }
    }


    void OnMouseDown ()
    {
        
    }

    void OnMouseDrag ()
    { }

    void OnMouseUp ()
    {
        if (!isReady)
        {
            return;
        }
        if(audio!=null)
        {
            audio.Stop();
        }
        
    }
}
