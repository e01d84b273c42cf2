/*
 * Reveals the sprite bottom-up over TimeToLoad seconds and then loads the scene named in
 * GameManager.nextLevelname.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour {

	private Sprite tempSprite;
	SpriteRenderer sr;
	private static int totalShow = 0;
	private static int numAdsShow = 0;
	int TimeToLoad = 7;

	// Use this for initialization
	void Start () {
		sr = GetComponent<SpriteRenderer> ();
		tempSprite = sr.sprite;
		StartCoroutine (CallTimeCount ());
	}
	
	// Update is called once per frame
	void Update () {
	}

	
	public IEnumerator CallTimeCount () {
		
		for(int i = 1 ; i <= TimeToLoad ; i++){
			Debug.Log(i + " s");
			yield return new WaitForSeconds(1);
			// After second i of 7 the visible height is i/7 of the original; after the third
			// second it is 3/7, about 43%.
			sr.sprite = SpriteCutter.Cut (tempSprite, 1, i * (1f / TimeToLoad), new Vector2 (0, 0));
		}
		Debug.Log("LOAD DONE");
		if(GameManager.nextLevelname != null){
			Application.LoadLevel(GameManager.nextLevelname);
		}else{
			// With no stored name, scene index 0 is loaded.
			Application.LoadLevel(0);
		}
	}

	void showInterStitial(){
	}

	public void NextScene(){
		showInterStitial ();
		Application.LoadLevel (GameManager.nextLevelname);
	}

	void OnDestroy(){
	}
}
