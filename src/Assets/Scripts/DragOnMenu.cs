/*
 * Lets the player drag this object with the mouse and then glides it back to where it started.
 * OnMouseDown records the grab offset and disables the collider, and OnMouseDrag follows the
 * cursor unless onGoal is set. OnMouseUp stores the drop position and bounds, re-enables the
 * collider and schedules MakeMove 0.1 s later. MakeMove disables the collider and sets onMove.
 * Update then moves the object home and restores the collider when it arrives.
 */
using UnityEngine;

public class DragOnMenu : MonoBehaviour {
	/// <summary>
	/// While true, dragging does not move the object and Update does not pull it home.
	/// </summary>
	public bool onGoal = false;
	private Vector3 screenPoint;
	private Vector3 offset;
	private Vector3 thingStartPosition;

	public float speedMoveBack = 30;

	private bool onMove = false;
	private bool onTouch = false;

	private Vector3 dropPotision;
	private Bounds dropBounds;

	// Use this for initialization
	void Start () {
		// The start is kept in local space, so the return target moves with the parent.
		thingStartPosition = transform.localPosition;
		dropBounds = gameObject.collider2D.bounds;
		dropPotision = transform.position;
	}

	public bool checkThingInAction(){
		// True once the object is more than 2 units from its start, for example after being
		// dragged away.
		if (Vector3.Distance (transform.localPosition, thingStartPosition) > 2f) {
			return true;
		}
		return false;
	}
	
	bool checkDestroy(){
		// Within 0.1 units counts as home, and Update then snaps to the exact start.
		if(Vector3.Distance(transform.localPosition, thingStartPosition) < 0.1f){
			return true;
		}
		return false;
	}
	
	// Update is called once per frame
	void Update () {

		if (onMove) {
			if(!onGoal){
				// With speedMoveBack at 30 the object covers at most 30 units per second, which is
				// 0.5 units per frame at 60 fps.
				transform.localPosition = Vector3.MoveTowards(transform.localPosition, thingStartPosition, speedMoveBack * Time.deltaTime);
			}
			if(checkDestroy()){
				transform.localPosition = thingStartPosition;
				collider2D.enabled = true;
				onMove = false;	
			}
		}
	}

	public void SelfD(){
		onMove = false;
		onGoal = false;
		transform.localPosition = thingStartPosition;
	}

	void OnMouseDown()
	{
		if (!this.enabled)
			return;
		collider2D.enabled = false;
		onTouch = true;
		onMove = false;
		// Keeps the world-space gap between object and cursor, so the grabbed point stays under
		// the cursor instead of the centre jumping to it.
		offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	}
	
	void OnMouseDrag()
	{
		if (!this.enabled)
			return;
		onTouch = true;
		if (!onGoal) {
			onMove = false;
			
			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
			transform.position = curPosition;
		} else {
			onMove = false;
		}
	}
	
	void OnMouseUp()
	{
		dropPotision = transform.position;
		if (!this.enabled)
			return;
		dropBounds = gameObject.collider2D.bounds;
		onTouch = false;
		collider2D.enabled = true;
		// The collider stays enabled during the 0.1 s between release and MakeMove.
		Invoke ("MakeMove", 0.1f);
	}

	public bool isOnTouch(){
		return onTouch;
	}
	public Bounds getDropBounds(){
		return dropBounds;
	}

	public Vector3 getDropPotision(){
		return dropPotision;
	}

	public void MakeMove()
	{
		Debug.Log ("MAKE MOVE");
		collider2D.enabled = false;
		onMove = true;
		
	}



}
