/*
 * Drags a separate target object, thing, and afterwards flies it toward this object's own
 * position. After onMouseDown sets onSelect, Update calls onMouseDrag while the left button is
 * held and onMouseUp once it is released. onMouseUp starts endTouch, which turns on thing's
 * collider for 0.1 s and then sets onMove. Update moves thing toward this object until they are
 * under 2 units apart. It then stops, and if destroyWhenEndMove is set it puts thing back at its
 * start.
 */
using System.Collections;
using UnityEngine;

public class DragOnMenu2 : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	private Vector3 thingStartPosition;

	public GameObject thing;
	public bool destroyWhenEndMove;

	public float speedMoveBack = 30;

	private bool onMove = false;
	private bool onDestroy = false;
	private bool onSelect = false;

	// Use this for initialization
	void Start () {
		// The start is in world space, unlike the local-space start used by DragOnMenu.
		thingStartPosition = thing.transform.position;
	}
	
	public bool isSelect(){
		return onSelect;
	}

	public bool checkThingInAction(){
		if (Vector3.Distance (thing.transform.position, thingStartPosition) > 2f) {
			return true;
		}
		return false;
	}

	bool checkDestroy(){
		// Arrival is measured against this object, not against thing's start, with a 2-unit
		// tolerance.
		if(Vector3.Distance(thing.transform.position, transform.position) < 2f){
			return true;
		}
		return false;
	}

	// Update is called once per frame
	void Update () {
		if (onSelect) {
			if(Input.GetMouseButton(0)){
				onMouseDrag();
			}else{
				onMouseUp();
			}
		}
		if (onMove) {
			if(!onDestroy){
				thing.transform.position = Vector3.MoveTowards(thing.transform.position, transform.position, speedMoveBack * Time.deltaTime);
			}
			if(checkDestroy()){
				Debug.Log("potision = nhau");
				onMove = false;	
				if(destroyWhenEndMove){
					thing.transform.position = thingStartPosition;
				}
			}
		}
	}

	public void SelfD(){
		onMove = false;
		// onDestroy stops both dragging and the flight in Update until onMouseDown clears it.
		onDestroy = true;
		thing.transform.position = thingStartPosition;
	}

	void onMouseDown()
	{
		if (!this.enabled)
			return;
		onSelect = true;
		onDestroy = false;
		onMove = false;
		// The offset is taken from this object's position, so thing is placed relative to where
		// this object sits and the cursor.
		offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	}

	void onMouseDrag()
	{
		if (!this.enabled)
			return;
		if (!onSelect)
			return;
		if (!onDestroy) {
			onMove = false;
			
			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
			thing.transform.position = curPosition;
		} else {
			onMove = false;
		}
	}

	void onMouseUp()
	{
		if (!this.enabled)
			return;
		if (!onSelect)
			return;
		onSelect = false;
		StartCoroutine("endTouch");
	}

	IEnumerator endTouch(){
		// Without a collider on thing, the wait is skipped and onMove is set at once.
		if(thing.collider2D != null){
			thing.collider2D.enabled = true;
			
			yield return new WaitForSeconds (0.1f);
			
			thing.collider2D.enabled = false;
			onSelect = false;
		}

		onMove = true;

	}
}
