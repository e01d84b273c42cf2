/*
 * Hides a hint once, triggered by a click on this object, any screen press, or another object
 * becoming active, depending on the mode, and then removes this component so it never fires again.
 */
using UnityEngine;
using Holoville.HOTween;

public class Hint1time : MonoBehaviour
{
	public enum DelMode
	{
		DelWhenTouchObject,
		DelWhenTouchScreen,
		DelWhenOtherActive
	}

	public DelMode myMode;
	public GameObject MyHint;
	public GameObject checkThing;
	
	



	// Use this for initialization
	void Start ()
	{
		if (MyHint == null) {
			// Without an assigned hint, the object this script is on is the one hidden.
			MyHint = gameObject;
				}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (myMode == DelMode.DelWhenTouchScreen && Input.GetMouseButtonDown (0)) {
			doAction ();
		}
		// checkThing must be set in DelWhenOtherActive mode.
		if (myMode == DelMode.DelWhenOtherActive && checkThing.activeSelf) {
			doAction ();
		}
	}

	void OnMouseDown ()
	{	
		if (myMode == DelMode.DelWhenTouchObject) {
			Debug.Log ("DEL WHEN TOUCH");
			doAction ();
		}
		
		
	}
	
	void doAction ()
	{
		MyHint.SetActive (false);
		// Only the component is destroyed; the hint object stays, inactive.
		Destroy (this);
	}
}
