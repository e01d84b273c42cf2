/*
 * Single-dress variant: a tap that starts and ends close together, inside a fixed horizontal world
 * band, sends one sprite on a helper object to the target, and ChangeSprite applies it with the
 * same show/hide lists, sound and effect handling. OnMouseDown records the press point in world
 * space and OnMouseUpAsButton compares the release point with it before acting. The helper is made
 * in Awake and repositioned at the button before each flight.
 */
using UnityEngine;

public class ButtonDressUp2 : MonoBehaviour
{
	public float timeFly=1;
	public bool useFly=true;
	
	public SpriteRenderer dressTarget;
	public Sprite dress;
	int index = -1;
	GameObject effect;
	public GameObject effecttemp;
	public AudioClip sound;
	public SpriteRenderer[] thing2Show;
	public SpriteRenderer[] thing2Hide;
	Vector3 startPos;
	GameObject temp;
	SpriteRenderer tempsr;
	SoundSay say;
	Vector3 touchPos;
	Vector3 startScale;
	void Awake(){
		temp = new GameObject("temp");
		tempsr=temp.AddComponent<SpriteRenderer>();
		tempsr.enabled=false;
		// Drawn on the miniGUI layer at order 10 so the flying sprite sorts above lower orders on
		// that layer.
		tempsr.sortingLayerName = "miniGUI";
		tempsr.sortingOrder=10;
		temp.transform.position=transform.position;
		// The helper has no parent here, so this local position equals its world position at
		// Awake.
		startPos=temp.transform.localPosition;
	}
	
	void Start ()
	{
		say=FindObjectOfType(typeof(SoundSay)) as SoundSay;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnMouseDown(){
		// Screen point converted to world space; only x and y matter for the tap checks below.
		touchPos= Camera.main.ScreenToWorldPoint (new Vector3( Input.mousePosition.x ,Input.mousePosition.y,0));
		Debug.Log(touchPos);
	}


	void OnMouseUpAsButton ()
	{		
		Vector3 touchPos1 = Camera.main.ScreenToWorldPoint (new Vector3( Input.mousePosition.x ,Input.mousePosition.y,0));
		// Releases outside world x 1.3 to 3 are ignored; a release at x = 0.9 returns without
		// doing anything.
		if (touchPos1.x < 1.3f || touchPos1.x > 3) {
						return;
				}
		// More than 0.4 world units between press and release counts as a drag, so nothing
		// happens; 0.3 passes.
		if (Vector3.Distance(touchPos,touchPos1)>0.4f) {
			return;
		}

		if (say != null && Random.Range(0,3) == 0) {
			say.Say();
		}
		// Starts each flight from the button's current world position, not from startPos.
		temp.transform.position=transform.position;
		index++;
		tempsr.sprite=dress;
		effect=(GameObject)Instantiate(effecttemp,temp.transform.position,effecttemp.transform.rotation);
		effect.transform.parent=temp.transform;
		tempsr.enabled=true;
		if (useFly) {
			
			iTween.MoveTo(temp,iTween.Hash("position",dressTarget.transform.position,"time",timeFly,"oncomplete","ChangeSprite","oncompletetarget",gameObject));
			Invoke("ChangeSprite",timeFly);
		} else {
			ChangeSprite();
		}
		
		
		
	}
	
	public void ChangeSprite ()
	{
		showThings ();
		hideThings ();
		if (sound != null) {
			AudioSource.PlayClipAtPoint (sound,transform.position);
		}
		if (effect != null) {
			if(!useFly){
				effect.transform.position=dressTarget.transform.position;
			}
			effect.transform.parent = null;
			
			
			
			
		}
		tempsr.enabled = false;
		// Always the same sprite, so repeated taps reapply it.
		dressTarget.sprite = dress;
		temp.transform.localPosition=startPos;
	}
	
	void showThings ()
	{
		foreach (var item in thing2Show) {
			item.enabled = true;
		}
	}
	void hideThings ()
	{
		foreach (var item in thing2Hide) {
			item.enabled = false;
		}
	}
}
