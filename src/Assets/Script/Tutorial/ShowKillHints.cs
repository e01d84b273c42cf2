/*
 * Points one hint at the nearest remaining target while this object is away from its start, judged
 * by Drag.isInStart when a Drag exists, or by local position otherwise. Targets come from the
 * inspector list or from the children of parentToGet, sorted once at start by distance from this
 * object. A target that moves after being chosen is dropped and the next one is used. Update does
 * nothing until delayShow seconds have passed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ShowKillHints : MonoBehaviour
{
	public bool getFromParent=false;
	public Transform[] parentToGet;
	public List<GameObject> targets;
	public GameObject HintSample;
	private GameObject myHint;
	bool canShow=false;
	public bool secondHintHideRule=false;
	bool FisrtTime=true;
	Vector3 startPos;
	public bool showIfNotStartPos;
	Transform targetTemp;
	Vector3 currentStartPos;
	public float delayShow=1f;
	Drag myDrag;
	bool canRun;
	// Use this for initialization
	void Start ()
	{
		canRun=false;

		myDrag=GetComponent<Drag>();

		if (getFromParent) {
			targets=new List<GameObject>();
			foreach (var item in parentToGet) {
				foreach (Transform item2 in item) {
					targets.Add(item2.gameObject);
				}
			}

		} 

		myHint = (GameObject)Instantiate (HintSample, Vector3.zero, Quaternion.identity);
		myHint.SetActive (false);
		startPos=transform.localPosition;

		//排序距離
		targets=targets.OrderBy(p=>Mathf.Abs(Vector3.Distance(p.transform.position,transform.position))).ToList();


		// The order was fixed above from this object's start position and is not re-sorted as it
		// moves.
		Invoke("EnableRun",delayShow);

	}

	void EnableRun(){
		canRun=true;
	}


	// Update is called once per frame
	void Update ()
	{
		if(!canRun) return;
		if(myDrag==null){
			if (transform.localPosition!=startPos) {
				ShowHint();
			}else{
				myHint.SetActive(false);
			}
		}else{
			if(!myDrag.isInStart()){
				ShowHint();
			}else{
				myHint.SetActive(false);
			}
		}	
		
	}


	void ShowHint(){
		for (int i = 0; i < targets.Count; i++) {
			// Destroyed targets compare equal to null and are dropped from the list.
			if(targets[i]==null){
				targets.RemoveAt(i);
			}
			
		}
		// A target that moved since it was chosen, for example dragged away, counts as handled and
		// is removed from the front.
		if(targetTemp!=null&&currentStartPos!=targetTemp.transform.position){
			targets.RemoveAt(0);
			targetTemp=null;
		}

		if(targets.Count>0){
			if(targets[0]!=null){
				targetTemp=targets[0].transform;
				currentStartPos=targetTemp.transform.position;
				// Moves the hint onto the front target on every call, even when it is already
				// visible.
				myHint.transform.position=targetTemp.position;
				if(myHint.activeSelf==false){
					myHint.SetActive(true);
					canShow=false;
				}
			}


		}else{
			myHint.SetActive(false);
		}
	}


	void OnMouseDown ()
	{
		if (this.enabled==false)
			return;
		canShow=true;
		if (FisrtTime) {
			doShowHint ();
			FisrtTime=false;
		} else {
			// First press shows at once; later presses wait 1 second with secondHintHideRule,
			// otherwise use a zero-delay Invoke.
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


		if (canShow) {
			ShowHint();
		}

	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (this.enabled==false)
			return;
		// Touching the current target removes this component and, through OnDestroy, its hint.
		if (other.transform.Equals (targetTemp)) {
			canShow=false;
			myHint.SetActive(false);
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
