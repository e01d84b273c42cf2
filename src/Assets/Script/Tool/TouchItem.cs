/*
 * One-shot touch reaction: the first click applies whichever of new position, local rotation,
 * local scale and sprite are enabled, plays a sound and can destroy the 2D collider; every later
 * click returns at once. checkDone lets other code ask whether that first touch has happened.
 */
using UnityEngine;

public class TouchItem : MonoBehaviour
{
	bool isDone=false;
	public bool useNewPos=false;
	public bool useNewScale=false;
	public bool useNewRotation=false;
	public bool useNewSprite=false;
	public bool DelColWhenEnd=false;
	public Transform newPos;
	public Vector3 newScale;
	public Vector3 newRotaion;
	public Sprite newSprite;
	public AudioClip soundOnTouch;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnMouseDown ()
	{
		if (isDone)
						return;
		if (useNewPos) {
			// newPos must be assigned whenever useNewPos is set.
			transform.position=newPos.position;
		}
		if (useNewRotation) {
			// newRotaion holds Euler angles in degrees.
			transform.localRotation=Quaternion.Euler(newRotaion);
				}
		if (useNewScale) {
			transform.localScale=newScale;
				}
		if (useNewSprite) {
			GetComponent<SpriteRenderer>().sprite=newSprite;

		}
		if (soundOnTouch != null) {
			AudioSource.PlayClipAtPoint(soundOnTouch,Vector3.zero);
		}
		if (DelColWhenEnd) {
			Destroy(collider2D);
		}
		// Set last, so checkDone reports true only after all changes above are applied.
		isDone=true;
	}

	public bool checkDone(){
		return isDone;
	}
}
