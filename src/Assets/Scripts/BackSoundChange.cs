using UnityEngine;

public class BackSoundChange : MonoBehaviour {
    public bool changeBackMusic;
    public AudioClip newBackMusic;
	// Use this for initialization
	void Start () {
        if (changeBackMusic)
        {
            // Swaps and restarts the music on the GameManager's AudioSource. Nothing happens if
            // the scene has no GameManager.
            GameManager gameMind = FindObjectOfType(typeof(GameManager)) as GameManager;
            if (gameMind != null)
            {
                gameMind.audio.clip = newBackMusic;
                gameMind.audio.Play();
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
