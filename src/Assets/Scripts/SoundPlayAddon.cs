/*
 * Plays a sound and optionally drives an animation for as long as the sound lasts. MYSOUND plays
 * this object's AudioSource, while GOOD and BAD ask GameManager for a random clip. Triggers are
 * start, a single touch, or destruction.
 */
using UnityEngine;


[RequireComponent(typeof(AudioSource))]
public class SoundPlayAddon : MonoBehaviour {

	public enum PLAYMODE {MYSOUND, GOOD, BAD}
	public PLAYMODE mode = PLAYMODE.MYSOUND;
	public bool playOnStart = true;
	public float delayTime = 0;
	public bool play1Time;
	/// <summary>
	/// Static, so when any instance with play1Time plays, every other play1Time instance stays
	/// silent.
	/// </summary>
	static bool isPlay = false;
	public bool playOnDel;
	public bool playIfNoChild;
	public bool playOnTouch;

	public bool makeAnimation;
	public Animator ani2Control;
	float length2Back;

	public void play(){
		Debug.Log ("play");
		Invoke("doAction", delayTime);
	}

	// Use this for initialization
	void Start () {

		if (playOnStart) {
			play ();
		}
	}

	void OnMouseDown(){
		if (playOnTouch) {
			play();
			// Clearing the flag limits touch playback to one time.
			playOnTouch = false;
		}
	}

	void OnDestroy(){
		if (playOnDel) {
			// On destruction the sound plays at once, ignoring delayTime, because Invoke cannot
			// run on a destroyed object.
			doAction();
		}
	}

	void doAction(){
		Debug.Log ("do play");
		if (play1Time && isPlay)
			return;
		switch (mode) {
		case PLAYMODE.MYSOUND:
			if(audio != null){
				Debug.Log ("play my sound"+audio.clip.length);
				length2Back = audio.clip.length;
				audio.Play ();
			}
			break;
		case PLAYMODE.GOOD:
			Debug.Log ("play sound good");
			GameManager.PlayGood ();
			length2Back = GameManager.getSoundLength();
			break;
		case PLAYMODE.BAD:
			Debug.Log ("play sound bad");
			GameManager.PlayBad ();
			length2Back = GameManager.getSoundLength();
			break;
		}
		if (play1Time) {
			isPlay = true;
		}

		if (makeAnimation) {
			ani2Control.SetInteger("stage", 1);
			// Animator stage 1 is held for the clip's length, then aniBack resets it to 0.
			Invoke("aniBack", length2Back);
		}
	}

	void aniBack(){
		ani2Control.SetInteger("stage", 0);
	}

	// Update is called once per frame
	void Update () {
	}
}
