/*
 * Shows a hint at the drag target's collider center while this object is pressed, and can also
 * show it once the object leaves its start position. The target comes from a DragItemToTarget or
 * DragNPlayObject on the same object, or from manualTarget. Touching the target hides the hint and
 * removes this component, and destroying the component destroys the hint.
 */
using UnityEngine;

public class ShowHint : MonoBehaviour
{
	public bool getFromDrag;
	public Collider2D manualTarget;
	Collider2D targetTemp;
	public GameObject HintSample;
	private GameObject myHint;
	bool canShow=false;
	public bool secondHintHideRule=false;
	bool FisrtTime=true;
	Vector3 startPos;
	public bool showIfNotStartPos;
	// Use this for initialization
	void Start ()
	{
		if (getFromDrag) {
			DragItemToTarget di = GetComponent<DragItemToTarget> ();
			if (di != null) {
				targetTemp = di.target;
			}
			DragNPlayObject dn = GetComponent<DragNPlayObject> ();
			if (dn != null) {
				Debug.Log("DRAG N PLAY OBJECT");
				// If both components are present, DragNPlayObject's target wins because it is read
				// last.
				targetTemp = dn.target;
			}
		} else {
			targetTemp = manualTarget;
		}
		// A target must exist by now, since the hint is spawned at it.
		myHint = (GameObject)Instantiate (HintSample,targetTemp.transform.position, Quaternion.identity);
		myHint.SetActive (false);
		startPos=transform.localPosition;


	}


	// Update is called once per frame
	void Update ()
	{
		if (showIfNotStartPos) {

			// Compared with the local position captured in Start; any movement shows the hint at
			// the target's collider center.
			if (transform.localPosition!=startPos) {
				if(myHint.activeSelf==false){
					myHint.SetActive(true);
					myHint.transform.position=targetTemp.collider2D.bounds.center;
					canShow=false;
				}
			}
		
		}
		
		
	}


	void OnMouseDown ()
	{
		if (this.enabled==false)
			return;
		canShow=true;
		// First press shows the hint at once; later presses show it after 1 second with
		// secondHintHideRule, otherwise on a zero-delay Invoke.
		if (FisrtTime) {
			doShowHint ();
			FisrtTime=false;
		} else {
			if (secondHintHideRule) {
				Invoke ("doShowHint", 1f);
			} else {
				Invoke ("doShowHint", 0f);
			}
		}
	}

	void OnMouseUp ()
	{
		
		if (this.enabled==false)
			return;
		
		myHint.SetActive (false);
		canShow = false;
			
		
	}

	void doShowHint ()
	{
		

		// canShow is cleared on release, so a delayed call arriving after the finger lifts shows
		// nothing.
		if (canShow && !myHint.activeSelf) {
			Debug.Log ("SHOW ");
			myHint.SetActive (true);
			myHint.transform.position = targetTemp.collider2D.bounds.center;
		}
		

	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (this.enabled==false)
			return;
		if (other.Equals (targetTemp)) {
			showIfNotStartPos=false;
			canShow=false;
			myHint.SetActive(false);
			// Removing the component runs OnDestroy, which destroys the hint.
			Destroy(this);
		}
	}

	void OnDestroy ()
	{
		if (myHint != null) {
			myHint.SetActive (false);
			Destroy (myHint);
		}
	}

	void OnDisable ()
	{
		if (myHint != null) {
			myHint.SetActive (false);
		}
		
	}
}
