using UnityEngine;
public class SoundItem : MonoBehaviour {

	private Vector3 startPos;
	public bool playOnMove;

	// Use this for initialization
	void Start () {
		if(audio != null){
			audio.Stop ();
		}
		startPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if (playOnMove) {
			// Plays while the object is away from its start and stops once it is back. Needs an
			// AudioSource when playOnMove is set.
			if (transform.localPosition != startPos) {
				if(!audio.isPlaying) audio.Play ();
			}else{
				if(audio.isPlaying) audio.Stop ();
			}
		}
	}

	void OnTriggerEnter2D(){

	}

}
