/*
 * Handles a "next" button whose parent group, when clicked, calls s0 and HideThink on the scene's
 * ThinkP1 and slides 2 units down. Show slides the group back to the local position saved in
 * Start. Every sibling collider stays off for 1 s during the slide.
 */
using UnityEngine;

public class MoveNext : MonoBehaviour {
    public AudioClip buttonSound;
    ThinkP1 think;
    Vector3 sp;
	// Use this for initialization
	void Start () {
        // Assumes a ThinkP1 exists in the scene.
        think = FindObjectOfType(typeof(ThinkP1)) as ThinkP1;
        
        sp = transform.parent.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Show()
    {
        iTween.MoveTo(transform.parent.gameObject, iTween.Hash(
                  "position", sp,
                  "time", 1,
                  "islocal", true));
    }
    void OnMouseDown()
    {
        if (buttonSound != null)
        {
            AudioSource.PlayClipAtPoint(buttonSound, Vector3.zero);
        }
        foreach (Transform g in transform.parent)
        {
            g.collider2D.enabled = false;
        }
        think.s0();
        think.HideThink();
        iTween.MoveTo(transform.parent.gameObject, iTween.Hash("position", sp - new Vector3(0f, 2f, 0f),
                "time", 1,
                "islocal", true));
        // Back re-enables the colliders after 1 s, matching the 1 s tween.
        Invoke("Back", 1f);
    }

    void Back()
    {

        foreach (Transform g in transform.parent)
        {
            g.collider2D.enabled = true;
        }
    }
}
