/*
 * On press, enlarges the button by 10 percent, plays an optional sound, spawns the win effect if
 * none is alive and swaps the target renderer's sprite; release restores the scale captured in
 * Start.
 */
using UnityEngine;

public class ButtonChangeSprite : MonoBehaviour
{
	public SpriteRenderer  thing2ChangeSprite;
	public Sprite  mySprite;
	public GameObject winEffect;
	public AudioClip soundTouch;
	/// <summary>
	/// Static, so one effect is shared by every instance: while a spawned effect is alive (up to 2
	/// seconds), presses on any button spawn no new one.
	/// </summary>
	static GameObject myEffect;
	Vector3 startScale;
	// Use this for initialization
	void Start ()
	{
		if (mySprite == null) {
			// With no sprite assigned, the button's own sprite is what gets copied onto the
			// target.
			mySprite=GetComponent<SpriteRenderer>().sprite;
		}
		startScale=transform.localScale;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnMouseDown ()
	{
		transform.localScale=1.1f*startScale;
		if (soundTouch != null) {
			AudioSource.PlayClipAtPoint(soundTouch,Vector3.zero);
		}
		if (myEffect == null && winEffect != null) {
			Debug.Log("E");
			myEffect=(GameObject)Instantiate(winEffect,thing2ChangeSprite.transform.position,Quaternion.identity);
			Destroy(myEffect,2f);
		}
		thing2ChangeSprite.sprite = mySprite;
	}

	void OnMouseUp ()
	{
		transform.localScale=startScale;
	}
}
