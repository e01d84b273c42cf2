/*
 * Loads the scene named nameLever, either at Start when autoPlay is set or when clicked or OnClick
 * is called. A click plays a sound and raises sprite sorting. The LoadLever coroutine then saves
 * CharSpriteSave, waits DelayTime and pulses the button for 1 s. It destroys "par"-tagged objects,
 * every particle system's object and thing2Destroy, may raise the saved "Level", then loads
 * through GameManager or Application.
 */
using UnityEngine;
using System.Collections;

public class nextScene : MonoBehaviour {
    public string nameLever;
    public AudioClip soundOnClick;
    public bool autoPlay = true;
    public bool useLoad;
    public float DelayTime;
    public GameObject[] thing2Destroy;
    public bool UpdateLevel;
    public int LevelToUnlock;
    
    // Use this for initialization
    void Start()
    {
        if (nameLever != null)
        {
            // The autoplay path skips the sorting change that a click makes.
            if (autoPlay)
            {
                if (soundOnClick != null)
                {
                    AudioSource.PlayClipAtPoint(soundOnClick, transform.position);
                }
                StartCoroutine(LoadLever());
            }
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
    void OnMouseDown()
    {
        if (nameLever != null)
        {
            if (soundOnClick != null)
            {
                AudioSource.PlayClipAtPoint(soundOnClick, transform.position);
            }

            SpriteRenderer s = GetComponent<SpriteRenderer>();
            // Requires a SpriteRenderer here; children without one are skipped. Adding 10 to each
            // keeps their relative order while lifting the group above others.
            s.sortingOrder += 10;
            foreach (Transform temp in transform)
            {
                SpriteRenderer temp2 = temp.GetComponent<SpriteRenderer>();
                if (temp2 != null)
                {
                    temp2.sortingOrder += 10;
                }
            }
            StartCoroutine(LoadLever());
        }
        else
        {
            Debug.Log("NO NAME LEVER");
        }
    }


   /// <summary>
   /// Public entry for UI events; takes the same path as a mouse click.
   /// </summary>
   public void OnClick()
    {
        Debug.Log("On Click");
        OnMouseDown();
    }

   public void TestClick()
   {
       Debug.Log("You're test");
   }
    IEnumerator LoadLever()
    {
        // Save runs before any wait, so it captures state at the moment of the trigger.
        CharSpriteSave charSave = FindObjectOfType(typeof(CharSpriteSave)) as CharSpriteSave;
        if (charSave != null)
        {
            charSave.Save();
        }
        yield return new WaitForSeconds(DelayTime);
      
        // With a 1 s half-cycle and the 1 s wait below, the button grows once to 1.2 times before
        // the clean-up and load.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one*1.2f,
            "time", 1,
            "looptype", iTween.LoopType.pingPong
            ));

        yield return new WaitForSeconds(1);

        GameObject[] temp = GameObject.FindGameObjectsWithTag("par");
        foreach (GameObject g in temp)
        {
            Destroy(g);
        }

        // Destroys the whole GameObject of each particle system, not just the component.
        ParticleSystem[] temp1 =  FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];
        foreach (ParticleSystem g in temp1)
        {
            Destroy(g.gameObject);
        }
        
        foreach (GameObject g in thing2Destroy)
        {
            Destroy(g);
        }
        if (this.UpdateLevel)
        {
            doUpdateLevel();
        }
        if(useLoad)
        {
            GameManager.LoadLevel(nameLever);
        }
        else
        {
            Application.LoadLevel(nameLever);
        }
       
    }

    /// <summary>
    /// Only raises the saved level: saved 5 with LevelToUnlock 3 stays 5, while saved 2 becomes 3.
    /// An unset key reads as 0.
    /// </summary>
    void doUpdateLevel()
    {
        int levelSave = PlayerPrefs.GetInt("Level");
        if (levelSave < LevelToUnlock)
        {
            PlayerPrefs.SetInt("Level", LevelToUnlock);
            PlayerPrefs.Save();
        }
    }
}
