/*
 * Forces closed eyes while the component is enabled. Start splits the "EyeClose"-tagged objects
 * into the one with an Animator (animated eyes) and another (static closed sprite), then hides the
 * animation and shows the sprite. Update and OnEnable reassert this, while OnDisable and OnDestroy
 * restore the animated eyes.
 */
using UnityEngine;

public class EyeClose : MonoBehaviour {
    GameObject eyeAni;
    GameObject eyeClose;
	// Use this for initialization
	void Start () {
        GameObject[] temp = GameObject.FindGameObjectsWithTag("EyeClose");

        Debug.Log(temp.Length);
        // With more than two tagged objects, the last of each kind found is kept.
        foreach (GameObject g in temp)
        {
            if (g.GetComponent<Animator>() != null)
            {
                eyeAni = g;
            }
            else
            {
                eyeClose = g;
            }
        }
        if (eyeAni != null && eyeClose != null)
        {
            eyeAni.SetActive(false);
            eyeClose.GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            Debug.Log("EYeclose Close");
            // Without both objects the component removes itself, so nothing toggles later.
            Destroy(this);
        }
    }
    public void DisableEyeClose()
    {
        this.enabled = false;
    }
// Update is called once per frame
	void Update () {
        // Reapplied every frame, so the closed state holds even if other code reactivates the
        // animated eyes.
        if (eyeAni != null && eyeClose != null)
        {
            eyeAni.SetActive(false);
            eyeClose.GetComponent<SpriteRenderer>().enabled = true;
        }
	}

    void OnEnable()
    {
        if (eyeAni != null && eyeClose!=null)
        {
            eyeAni.SetActive(false);
            eyeClose.GetComponent<SpriteRenderer>().enabled = true;
        }
    }
    void OnDisable()
    {
       
            if (eyeAni != null && eyeClose != null)
            {
                eyeAni.SetActive(true);
                eyeClose.GetComponent<SpriteRenderer>().enabled = false;
            }
      
    }

    void OnDestroy()
    {
      
          
        if (eyeAni != null && eyeClose != null)
        {
            eyeAni.SetActive(true);
            eyeClose.GetComponent<SpriteRenderer>().enabled = false;
        }


    }

}
