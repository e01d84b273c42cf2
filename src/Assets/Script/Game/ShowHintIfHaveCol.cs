/*
 * Keeps a hint spawned from HintSample on this object, following it each frame and visible only
 * while its collider is enabled, and spawns a second hint at the target when none is given.
 * Disabling the component hides its own hint, and destroying it destroys that hint.
 */
using UnityEngine;

public class ShowHintIfHaveCol : MonoBehaviour
{
		public GameObject myHint;
		public GameObject yourHint;
		public GameObject target;
		public GameObject HintSample;
		
		// Use this for initialization
		void Start ()
		{
				
			
				if (myHint == null) {
						myHint = (GameObject)Instantiate (HintSample, transform.position, Quaternion.identity);
				}
				if (target != null && yourHint == null) {
						// This second hint is spawned once and is not moved, hidden or destroyed
						// by this script.
						yourHint = (GameObject)Instantiate (HintSample, target.transform.position, Quaternion.identity);
				}
		}
		
		
		// Update is called once per frame
		void Update ()
		{ 
				if (collider2D != null && myHint != null) {
				myHint.transform.position=transform.position;
			myHint.SetActive(collider2D.enabled);
			
			
						
				}
				
				
		}
		
		void OnDestroy ()
		{
				Destroy (myHint);
		}
		
		
		
		void OnDisable ()
		{
				if (myHint != null) {
						myHint.SetActive (false);
				}
				
		}
}
