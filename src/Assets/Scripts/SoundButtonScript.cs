/*
 * Toggles the global sound volume and remembers the choice in PlayerPrefs under the key "Sound".
 * Start also starts the GameManager's music if it is stopped. The stored state then picks the icon
 * and volume.
 */
using UnityEngine;

public class SoundButtonScript : MonoBehaviour {

	private GameManager _gm;
	public Sprite[] next;
	SpriteRenderer render;
	static int SOUND_ON = 0;
	static int SOUND_OFF = 1;
	// Use this for initialization
	void Start () {
		_gm = FindObjectOfType<GameManager> ();
		if (_gm != null && !_gm.audio.isPlaying) {
			_gm.audio.enabled = true;
			_gm.audio.Play ();
		}

		render = GetComponent<SpriteRenderer> ();
		// A missing key reads as 0, which is SOUND_ON, so sound starts enabled on the first run.
		int soundState = PlayerPrefs.GetInt ("Sound");
		if(soundState == SOUND_ON){
			TurnOnSound();
		}else{
			TurnOffSound();
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnMouseDown(){
		// The current sprite is the state: next[0] means on, so a click switches to off.
		if (render.sprite.Equals (next [0])) {
			TurnOffSound();
		}else{
			TurnOnSound();
		}
	}

	void TurnOnSound(){
		PlayerPrefs.SetInt("Sound", SOUND_ON);
		render.sprite = next [0];
		
		// AudioListener.volume mutes or unmutes every sound, not just this object's.
		AudioListener.volume = 1;
	}

	void TurnOffSound(){
		PlayerPrefs.SetInt("Sound", SOUND_OFF);
		render.sprite = next [1];
		
		AudioListener.volume = 0;
	}
}
