/*
 * Shows one of five sprites chosen at random and, when clicked, opens the url with the same index.
 * Escape swaps it for a different random sprite. pics and url need at least five entries.
 */
using UnityEngine;

public class ImageSlides : MonoBehaviour {

	public Sprite[] pics;
	public string[] url;
	int index;

	// Use this for initialization
	void Start () {
		index = Random.Range (0, 5);
		GetComponent<SpriteRenderer> ().sprite = pics [index];
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Draws again until the index differs from the current one, so Escape always changes
			// the picture.
			while(true){
				int randomIndex = Random.Range(0,5);
				if(randomIndex != index){
					index = randomIndex;
					break;
				}
			}
			GetComponent<SpriteRenderer> ().sprite = pics [index];
		}
	}

	void OnMouseDown(){
		Application.OpenURL (url[index]);
	}
}
