/*
 * Scales this object toward targetScale with iTween on Start and/or on click. Awake can first
 * force the scale to startScale, so the tween begins from a known size.
 */
using UnityEngine;

public class ScaleEffect : MonoBehaviour {
    public bool playOnClick;
	/// <summary>
	/// Applied only when useStartScale is set.
	/// </summary>
	public Vector3 startScale = Vector3.one;
    Vector3 startScaleTemp;
    public bool useStartScale;
    public Vector3 targetScale;
    public float time;
    public float delay;
    public iTween.LoopType loopType;
    public iTween.EaseType easetype;
    public bool playOnStart = true;
	// Use this for initialization
	void Awake () {
        if(useStartScale)
        {
            transform.localScale = startScale;
        }
        // Records the scale the tween starts from, after any override.
        startScaleTemp = transform.localScale;
	}

    void Start()
    {
        if (playOnStart)
        {
            doAction();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        if(playOnClick)
        {
            doAction();
        }
    }

    void doAction()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", targetScale,
                  "time", time,
                  "delay", delay,
                  "looptype", loopType,
                  "easetype", easetype,
                  "oncomplete", "onC",
                  "oncompletetarget", gameObject
                   ));
    }
}
