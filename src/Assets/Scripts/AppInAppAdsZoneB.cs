/*
 * Shows one zone B ad inside the quit dialog and opens its store page on click.
 * DialogQuit.OnEnable calls ShowAds, which asks AppInAppGetter.GetGame_ZoneB for a game; with a
 * connection, a non-empty link and an image it shows the sprite, stores the link and enables the
 * collider. Otherwise it calls DialogQuit.disableA so the dialog switches to its offline buttons.
 * disableShit hides the renderer and collider.
 */
using UnityEngine;

public class AppInAppAdsZoneB : MonoBehaviour {
	
	// image app in app zone B
	SpriteRenderer render;
	
	BoxCollider2D myColl;
	
	TestConnect Connect;
	
	// Link Ads Connect
	public string linkConnect;
	
	float TimeDelay;
	
	float timeRun;
	
	bool CheckShow;
	
	bool GetTimeDelay;
	
	bool IsLoadAds;
	
	bool Repeat;
	
	public float timeCheck;
	
	int indexTest;
	
	public void ResetTime()
	{
		CheckShow = false;
	}
	
	void Awake()
	{
		Connect = GameObject.Find("LoadAdsApp").GetComponent<TestConnect>();
		
		render = gameObject.GetComponent<SpriteRenderer>();
		
		myColl = gameObject.GetComponent<BoxCollider2D>();
	}

	void Update()
	{
	}
	
	void GetTimeDelayGame()
	{
		if (!GetTimeDelay) {
			if (AppInAppGetter.TimeDelayImage_ZoneB > 0) {
				TimeDelay = AppInAppGetter.TimeDelayImage_ZoneB;
				
				GetTimeDelay = true;
			}
		}
	}
	
	public void disableShit()
	{
		if(render == null)
		{
			render = gameObject.GetComponent<SpriteRenderer>();
		}
		render.enabled = false;
		
		if(myColl == null)
		{
			myColl = gameObject.GetComponent<BoxCollider2D>();
		}
		myColl.enabled = false;
	}
	
	public void ShowAds()
	{		
		// The collider goes off first, so the image stays unclickable unless a usable ad is found
		// below.
		if(myColl != null)
		{
			myColl.enabled = false;
		}
		
		string link = string.Empty;
		
		Sprite imgshow = null;
		
		GameInit game = AppInAppGetter.GetGame_ZoneB();
		if (game != null) {
			link = game.GetLink ();
			
			imgshow = game.GetImage ();
		}
		
		// These lookups cover a call that arrives before Awake has run on this object.
		if (Connect == null)
		{
			Connect = GameObject.Find("LoadAdsApp").GetComponent<TestConnect>();
		}
		if (render == null)
		{
			render = gameObject.GetComponent<SpriteRenderer>();
		}
		if (myColl == null)
		{
			myColl = gameObject.GetComponent<BoxCollider2D>();
		}
		
		if (Connect.Connected && link != null && link != string.Empty && imgshow != null) 
		{
			if(Connect.Connected)
			{
				render.sprite = imgshow;			
				
				myColl.enabled = true;
				
				linkConnect = link;
				
				render.enabled = true;
			}
			else
			{
				render.enabled = false;
			}
		}
		else
		{
			// Reached with no connection or no usable ad.
			GameObject.Find("DialogQuit").GetComponent<DialogQuit>().disableA();
		}
	}
	
	void OnEnable() {
	}

	void OnMouseDown() 
	{
		Application.OpenURL ("market://details?id=" + linkConnect);
	}
}
