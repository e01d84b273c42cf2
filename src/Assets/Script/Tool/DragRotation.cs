using UnityEngine;

public class DragRotation : MonoBehaviour
{
	public float mGone = 180;



	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnMouseDrag ()
	{
		if (!this.enabled)
						return;
		// Drags are ignored while timeScale is 0.
		if (Time.timeScale == 0)
						return;

		Vector3 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);

		//find the angle and convert it to degrees
		float angle = Mathf.Atan2 (pos.y - transform.position.y, pos.x - transform.position.x);
		// Points the object's +x axis at the pointer and then adds mGone; with a pointer straight
		// above, angle is 90 and the default 180 gives a rotation of 270.
		float angleInDegrees = (180 / Mathf.PI) * angle;
		transform.rotation = Quaternion.Euler (0, 0, angleInDegrees + mGone);

		



	}
	
	
}
