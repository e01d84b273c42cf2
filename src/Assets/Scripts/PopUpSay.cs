/*
 * Plays one voice line with a talking animation, then hands on to nextThing. Start waits delayTime
 * and, if startMove is set, slides in from the offset startPosMove during that wait. OnSay then
 * plays the clip and schedules SayDone and End.
 */
using UnityEngine;


[RequireComponent(typeof(AudioSource))]
public class PopUpSay : MonoBehaviour {

	public bool changeBackground;
	public AudioClip soundBackground;

	public Animator ani;
	public int sayStage = 1;
	public float delayTime = 0f;
	public float standTime= 2f;
	public GameObject nextThing;

	public AudioClip clip;
	float l;

	public GameObject objectMove;
	public bool startMove;
	public Vector3 startPosMove = new Vector3 (3,0,0);
	public bool endMove;
	public Vector3 endPosMove = new Vector3 (-3,0,0);

	public bool delOnDone;

	void Awake(){
		GameManager gm = FindObjectOfType(typeof(GameManager)) as GameManager;
		// Only swaps the music clip; it does not start playback.
		if (changeBackground && gm != null && gm.audio.clip != soundBackground) {
			gm.audio.clip = soundBackground;
		}
	}

	// Use this for initialization
	void Start () {
		if (objectMove == null) {
			objectMove = this.gameObject;
		}
		if (ani == null) ani = GetComponent<Animator>();
		audio.Stop ();
		audio.clip = clip;
		l = clip.length;
		if (startMove) {
			iTween.MoveFrom(objectMove, objectMove.transform.position + startPosMove, delayTime);
		}
		Invoke ("OnSay", delayTime);
	}
	
	void OnSay(){
		if (ani != null) ani.SetInteger("stage", sayStage);
		audio.Play ();
		// For a 1.5 s clip with standTime 2, SayDone runs 1.6 s and End 3.5 s after OnSay.
		Invoke ("SayDone", l + 0.1f);
		Invoke ("End", l + standTime);
	}

	void SayDone(){
		audio.Stop ();
		if (ani != null) ani.SetInteger("stage", 0);
	}

	void End(){
		if (nextThing != null) nextThing.SetActive (true);
		if (endMove) {
			iTween.MoveTo(objectMove, objectMove.transform.position + endPosMove, 2);
			// Destruction waits 2.1 s, just past the 2 s move, and happens only when endMove is
			// also set.
			if(delOnDone) Destroy(this.gameObject, 2.1f);
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
