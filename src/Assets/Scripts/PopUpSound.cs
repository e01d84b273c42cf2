using UnityEngine;


[RequireComponent(typeof(AudioSource))]
public class PopUpSound : MonoBehaviour {

	public GameObject nextThing;
	public AudioClip au;

	// Use this for initialization
	void Start () {
		audio.Stop ();
		audio.clip = au;
		audio.Play ();
		// Half a second after the clip ends, shows nextThing and removes this object.
		Invoke ("HideThing", au.length + 0.5f);
	}
	
	// Update is called once per frame
	void Update () {

	}

	void HideThing(){
		if (nextThing != null) {
			nextThing.SetActive(true);
		}
		Destroy (this.gameObject);
	}

	void OnDestroy(){
		// Also shows nextThing if this object is destroyed before HideThing runs.
		if (nextThing != null) nextThing.SetActive (true);
	}
}
