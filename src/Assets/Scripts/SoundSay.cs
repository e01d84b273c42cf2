/*
 * Plays a random line from sayThings with a talking animation stage, ignoring new calls until the
 * clip ends.
 */
using UnityEngine;

public class SoundSay : MonoBehaviour {
	public AudioClip[] sayThings;
	Animator myAni;
	float length2Back;
	public int SayStageValue = 1;

	bool isPlay;
	// Use this for initialization
	void Start () {
		myAni = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Say(){
		if (isSay())
			return;
		// isPlay blocks overlapping calls to Say until aniBack clears it, one clip length later.
		isPlay = true;
		audio.clip = sayThings [Random.Range (0, sayThings.Length)];
		audio.Play ();
		length2Back = audio.clip.length;
		if (myAni != null) {
			myAni.SetInteger("stage", SayStageValue);
		}
		Invoke ("aniBack", length2Back);
	}

	public bool isSay(){
		return isPlay;
	}

	public void Smile(){
		if (isPlay)
			return;
	}

	void aniBack(){
		isPlay = false;
		if (myAni != null) {
			myAni.SetInteger("stage", 0);
		}
	}
}
