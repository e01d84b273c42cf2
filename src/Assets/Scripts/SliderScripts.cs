/*
 * Shows a random sprite from img and, when clicked, opens link at the same index, so the two
 * arrays are paired. Escape picks another.
 */
using UnityEngine;

public class SliderScripts : MonoBehaviour {

	public Sprite[] img;
	public string[] link;
	int index;

	// Use this for initialization
	void Start () {
		makeNewLink ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			makeNewLink();
		}
	}

	void OnMouseDown(){
		Application.OpenURL (link[index]);
	}

	void makeNewLink(){
		while(true){
			int randomIndex = Random.Range (0, img.Length);
			// Requires a different index unless only one image exists. Because index starts at 0,
			// the first pick never shows image 0 when there are two or more.
			if (randomIndex != index || img.Length == 1){
				index = randomIndex;
				break;
			}
		}
		GetComponent<SpriteRenderer> ().sprite = img [index];
	}
}
