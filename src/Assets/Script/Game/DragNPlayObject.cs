/*
 * Reacts when this dragged object's trigger meets its goal, matched either by one collider or by
 * tag. On a hit it marks the Drag as on goal, hides its own sprite and children, then either
 * activates the action object or sets the animator's "stage" integer, and can disable or destroy
 * the target and itself and lock every collider tagged buttonsTab. After time2enableBack seconds
 * ComeBack restores the sprite and collider and resets the drag, and ActiveButtonBack unlocks the
 * buttons.
 */
using UnityEngine;

public class DragNPlayObject : MonoBehaviour
{
	public Collider2D target;

	public string targetTag;
	/// <summary>
	/// BYCOL compares with the target collider itself; BYTAG compares the other collider's tag with
	/// targetTag.
	/// </summary>
	public enum TargetMode
	{
		BYCOL,
		BYTAG
	}

	public TargetMode targetmode;
	public float time2enableBack = 3;
	public string buttonsTab = "ButtonItem";
	public enum ActionMode
	{
		ActiveObject,
		ChangeAnimaionStage,
	}

	public ActionMode actionMode;

	public bool ActionIsChildOfTarget;
	public GameObject onTargetAction;
	public Animator onTargetAnimator;
	public int onTargetAnimatorStage;
	public bool delOnTarget;
	public bool destroyOnTarget;
	public bool delTarget;
	public bool disableButtonsOnAction;
	public bool DisableTargetCollider;
	public GameObject otherThing2Active;
	public AudioClip winSound;
	private Drag drag;
	private SpriteRenderer sr;
	// Use this for initialization
	void Start ()
	{
		if (ActionIsChildOfTarget) {
			// Replaces any assigned action object with the target's first child, so the target
			// needs at least one child.
			onTargetAction = target.transform.GetChild (0).gameObject;
		}
		if (onTargetAction != null) {
			// Hidden at start so it only shows after a hit.
			onTargetAction.SetActive (false);
		}

		drag = GetComponent<Drag> ();
		sr = GetComponent<SpriteRenderer> ();
	}

	// Update is called once per frame
	void Update ()
	{

	}

	void OnTriggerEnter2D (Collider2D other)
	{

	
		if (targetmode == TargetMode.BYCOL && other == target) {

			OnTriggerEnter2DEvent (other);
			

			
		}
		if (targetmode == TargetMode.BYTAG && other.tag.Equals (targetTag)) {	
			
			

			OnTriggerEnter2DEvent (other);

			
		}
	}


	void OnTriggerEnter2DEvent (Collider2D other)
	{
		if (drag != null) {
			drag.onGoal = true;
		
		}
		// Own collider is switched off first so no further hits register until ComeBack.
		GetComponent<Collider2D> ().enabled = false;
		if (disableButtonsOnAction) {
			GameObject[] obs = GameObject.FindGameObjectsWithTag (buttonsTab);
			foreach (GameObject item in obs) {
				if (item.GetComponent<Collider2D> () != null) {
				
					item.GetComponent<Collider2D> ().enabled = false;
				}
			
			}
		}
		if (sr != null) {
			sr.enabled = false;
		}
		// Children are deactivated here and ComeBack does not reactivate them.
		foreach (Transform item in transform) {
			item.gameObject.SetActive (false);
		}
		if (actionMode == ActionMode.ActiveObject) {
			// With ActiveObject mode an action object must be set or found, since it is used
			// without a null check.
			onTargetAction.SetActive (true);
		}
		if (actionMode == ActionMode.ChangeAnimaionStage) {
			onTargetAnimator.SetInteger ("stage", onTargetAnimatorStage);
		}
		if (DisableTargetCollider) {
			target.GetComponent<Collider2D> ().enabled = false;
		}
		if (delTarget) {
			Destroy (target.gameObject);
		}
		if (destroyOnTarget) {
			Destroy (gameObject);
		}
		if (!delOnTarget) {
			
			// delOnTarget false means the object returns after the delay; true leaves it hidden
			// with its collider off.
			Invoke ("ComeBack", time2enableBack);
		}
		if (disableButtonsOnAction) {
			Invoke ("ActiveButtonBack", time2enableBack);
		}
		if (otherThing2Active != null) {
			otherThing2Active.SetActive (true);
		}
		if (winSound != null) {
			AudioSource.PlayClipAtPoint (winSound, Vector3.zero);
		}
	}

	void ComeBack ()
	{
		if (actionMode == ActionMode.ActiveObject) {
			onTargetAction.SetActive (false);
		}
		if (drag != null) {
			drag.Reset ();
		}
		GetComponent<Collider2D> ().enabled = true;
		if (sr != null) {
			sr.enabled = true;
		}
	}

	void ActiveButtonBack ()
	{
		if (disableButtonsOnAction) {
			GameObject[] obs = GameObject.FindGameObjectsWithTag (buttonsTab);
			foreach (GameObject item in obs) {
				// Buttons whose sprite renderer is hidden stay disabled, so items hidden along the
				// way do not become clickable again.
				if (item.GetComponent<SpriteRenderer> () != null && !item.GetComponent<SpriteRenderer> ().enabled)
					continue;
				if (item.GetComponent<Collider2D> () != null) {
					item.GetComponent<Collider2D> ().enabled = true;
				}
			}
		}
	}
}
