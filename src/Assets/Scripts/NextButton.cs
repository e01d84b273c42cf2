/*
 * Waits for its first child to be switched on by other code, then celebrates once. It spawns
 * winEffect and starts a looping slide back to the start position.
 */
using UnityEngine;

public class NextButton : MonoBehaviour {
	public GameObject winEffect;
	GameObject checker;
	bool isDone;

	Vector3 startPos;
	// Use this for initialization
	void Start () {
		checker = transform.GetChild (0).gameObject;
		checker.SetActive (false);
		isDone = false;
		startPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {

		// isDone keeps the effect and the tween from starting again on later frames.
		if(!isDone && checker.activeSelf){
			isDone = true;
			if(winEffect != null){
				Instantiate(winEffect, transform.position, Quaternion.identity);
			}
			// Starts 0.2 units to the left, and the tween pulls it back over 1 s, looping forever.
			transform.localPosition = startPos - new Vector3(0.2f, 0, 0);
			iTween.MoveTo(gameObject, iTween.Hash("position", startPos,
			                                     "time", 1,
			                                     "looptype", iTween.LoopType.loop,
			                                     "islocal", true));
		}

	}


}
