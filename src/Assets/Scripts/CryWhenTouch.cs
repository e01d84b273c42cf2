/*
 * Swaps a character between crying and normal art while this object overlaps the target collider
 * of its DragItemToTarget. Normal art returns on trigger exit or on mouse release. Every handler
 * does nothing while the component is disabled.
 */
using UnityEngine;

public class CryWhenTouch : MonoBehaviour {
    Collider2D col;
    public GameObject cry_object;
    public GameObject normal_object;
	// Use this for initialization
	void Start () {
        // Needs a DragItemToTarget on this object; the target is read once, so later changes to it
        // are not seen.
        col = GetComponent<DragItemToTarget>().target;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!enabled)
        {
            return;
        }
        if (other == col)
        {
            cry_object.SetActive(true);
            normal_object.SetActive(false);
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (!enabled)
        {
            return;
        }
        if (other == col)
        {
            cry_object.SetActive(false);
            normal_object.SetActive(true);
        }
    }

    void OnMouseUp()
    {
        if (!enabled)
        {
            return;
        }
        cry_object.SetActive(false);
        normal_object.SetActive(true);
    }
}
