/*
 * Rotates this object toward targetRotation with iTween, on Start when playOnStart is set and on
 * each click when playOnClick is set. The tween uses the configured time, delay, ease and loop
 * type.
 */
using UnityEngine;

public class RotationEffect : MonoBehaviour {
    public bool playOnClick;
    Vector3 startRotaion;
    public Vector3 targetRotation;
    public float time;
    public float delay;
    public iTween.LoopType loopType;
    public iTween.EaseType easetype;
    public bool playOnStart = true;
	// Use this for initialization
	void Start () {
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
        if (playOnClick)
        {
            doAction();
        }
    }

    void doAction()
    {
        // A Vector3 rotation is read by iTween as Euler angles in degrees.
        iTween.RotateTo(gameObject, iTween.Hash("rotation", targetRotation,
                  "time", time,
                  "delay", delay,
                  "looptype", loopType,
                  "easetype", easetype
                   ));
    }
}
