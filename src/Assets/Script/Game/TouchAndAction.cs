/*
 * Each click plays a sound, starts iTween move, rotate and/or scale toward one shared target
 * vector, and disables the collider. If endAfterTouchTime is set and the click count reaches
 * TouchTime, Win runs: it toggles the object lists, spawns the win effect, destroys the hint and
 * may delete this object. Otherwise Next stops the tweens and re-enables the collider after
 * time2Stop seconds. The hint shows only while the collider is enabled, so it vanishes between
 * clicks.
 */
using UnityEngine;

public class TouchAndAction : MonoBehaviour
{
    [Header("Input object")]
    public GameObject myHint;
    public GameObject thing2Control;

    [Header("On Touch Action")]
    public bool MoveOnTouch;
    public bool RotationOnTouch;
    public bool ScaleOnTouch;

    [Header("On Touch Config")]
    public AudioClip touchSound;
    public Transform inputTrans;
    /// <summary>
    /// Read as a position, as Euler angles or as a scale depending on the flags; all enabled tweens
    /// share this one vector.
    /// </summary>
    public Vector3 targetVector;
    public float time = 1;
    public float delay;
    public float time2Stop = 2;
    public iTween.EaseType easetype = iTween.EaseType.linear;
    public iTween.LoopType looptype;
    [Header("Control Object")]
    public bool endAfterTouchTime;
    public int TouchTime;
    /// <summary>
    /// Counts clicks so far; reset to 0 in Start.
    /// </summary>
    int Temp = 0;

    [Header("On Win Action")]
    public bool delOnDone;
    public GameObject winEffect;
    public GameObject[] activeThingsOnWin;
    public GameObject[] disactiveThingsOnWin;
    // Use this for initialization
    void Start()
    {
        if (inputTrans != null)
        {
            // An assigned transform overrides the inspector vector with its world position at
            // start.
            targetVector = inputTrans.transform.position;
        }
        Temp = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (myHint != null)
        {
            myHint.SetActive(GetComponent<Collider2D>().enabled);
        }

    }


    void OnMouseDown()
    {
        Temp++;
        TouchAction();
        // Disabled after TouchAction so the object cannot be clicked again until Next or Win.
        GetComponent<Collider2D>().enabled = false;

    }

    void TouchAction()
    {
        if (touchSound != null)
        {
            AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
        }


        if (MoveOnTouch)
        {
            iTween.MoveTo(gameObject, iTween.Hash(
                "position", targetVector,
                "easetype", easetype,
                "time", time,
                "delay", delay,
                "oncomplete", "onC",
                "looptype", looptype
                ));
        }
        if (RotationOnTouch)
        {
            iTween.RotateTo(gameObject, iTween.Hash(
                "rotation", targetVector,
                "time", time,
                "delay", delay,
                "looptype", looptype,
                "easetype", easetype
                ));
        }
        if (ScaleOnTouch)
        {
            iTween.ScaleTo(gameObject, iTween.Hash(
                "scale", targetVector,
                "time", time,
                "delay", delay,
                "looptype", looptype,
                "easetype", easetype
                ));
        }

        // With TouchTime 3, clicks 1 and 2 schedule Next, the third calls Win and the collider
        // stays off.
        if (endAfterTouchTime && Temp >= TouchTime)
        {
            Win();
        }
        else
        {
            Invoke("Next", time2Stop);
        }

    }

    void Next()
    {
        // Stops every iTween on this object, cutting short looping or unfinished tweens.
        iTween.Stop(gameObject);
        GetComponent<Collider2D>().enabled = true;
    }

    void Win()
    {
        foreach (var item in activeThingsOnWin)
        {
            item.SetActive(true);
        }
        foreach (var item in disactiveThingsOnWin)
        {
            item.SetActive(false);
        }
        if (winEffect != null)
        {
            Instantiate(winEffect, transform.position, Quaternion.identity);
        }
        if (myHint != null)
        {
            Destroy(myHint);
        }
        if (delOnDone)
        {
            Destroy(gameObject);
        }

    }

}
