using UnityEngine;

public class PlaySoundOnClick : MonoBehaviour {

	public AudioClip sound;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown(){
		// PlayClipAtPoint uses a temporary source, so the sound keeps playing if this object is
		// destroyed.
		AudioSource.PlayClipAtPoint (sound, transform.position);
	}
}
