/*
 * Each press shows the next sprite from the dresses array on a hidden helper child, which either
 * flies to the target with iTween or is applied at once. ChangeSprite then turns on the show list,
 * turns off the hide list, plays a sound, detaches the effect spawned during the press, hides the
 * helper, puts the dress on the target and moves the helper back. The helper is built in Awake so
 * it exists before any press.
 */
using UnityEngine;

public class ButtonDressUp : MonoBehaviour
{
	public float timeFly=1;
	public bool useFly=true;

	public SpriteRenderer dressTarget;
	public Sprite[] dresses;
	/// <summary>
	/// Starts at -1 so the first press shows dresses[0].
	/// </summary>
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
	void Awake(){
		temp = new GameObject("temp");
		tempsr=temp.AddComponent<SpriteRenderer>();
		tempsr.enabled=false;
		tempsr.sortingLayerName = "OverEffect";
		temp.transform.position=transform.position;
		// Parented to the button, so startPos is local and the helper returns to the same spot
		// after every flight.
		temp.transform.parent=transform;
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
	
	void OnMouseDown ()
	{		Debug.Log("BKM");
		if (say != null && Random.Range(0,3) == 0) {
			say.Say();
		}
		temp.transform.localPosition=startPos;
		// Wraps past the end; with 3 dresses the presses give indices 0, 1, 2, 0.
		index++;
		if (index >= dresses.Length) {
			index=0;
		}
		tempsr.sprite=dresses[index];
		effect=(GameObject)Instantiate(effecttemp,temp.transform.position,effecttemp.transform.rotation);
		effect.transform.parent=temp.transform;
		tempsr.enabled=true;
		if (useFly) {
			
			iTween.MoveTo(temp,iTween.Hash("position",dressTarget.transform.position,"time",timeFly,"oncomplete","ChangeSprite","oncompletetarget",gameObject));
			// ChangeSprite is also named as the tween's oncomplete, sent to this object; both
			// paths set the same dress for the current index.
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
			// Unparented so the effect stays where it ended when the helper jumps back to
			// startPos.
			effect.transform.parent = null;
			
			
			
			
		}
		tempsr.enabled = false;
		dressTarget.sprite = dresses [index];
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
