/*
 * Shakes the object's position with iTween by up to amount per axis, on Start when useOnStart is
 * set and on click when useOnClick is set.
 */
using UnityEngine;

public class ShakeEffect : MonoBehaviour {

    public bool useOnClick;
    /// <summary>
    /// The default zero amount gives no visible shake.
    /// </summary>
    public Vector3 amount = Vector3.zero;
    public bool useOnStart = true;
    public float time = 1;
    public float delay;
    public iTween.LoopType looptype;
	// Use this for initialization
	void Start () {
        if (useOnStart)
        {
            doAction();
        }
	}

	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        if (useOnClick)
        {
            doAction();
        }
    }

    void doAction()
    {
        iTween.ShakePosition(gameObject, iTween.Hash("amount", amount,
               "time", time,
               "delay", delay,
                 "looptype", looptype
                  ));
    }
}
