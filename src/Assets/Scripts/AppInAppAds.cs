/*
 * Shows one zone AC ad image as four quarters in turn, each quarter opening its own store id when
 * clicked. Awake starts ShowAds once a second; each call takes the game from AppInAppGetter
 * (GetGame_ZoneAC when isFirst is set, GetGame_ZoneACEnd otherwise), moves numberToshow to the
 * next quarter, crops that quarter of the texture into the SpriteRenderer and stores the matching
 * comma-separated id in linkConnect for OnMouseDown. Update hides the sprite, collider and
 * background while TestConnect reports no connection, and LoadRepeat clears IsLoadAds and shows
 * the next quarter at once.
 */
using UnityEngine;

/**
 * Show app in app, Zone Begin, Zone Continue, Zone End
 **/
public class AppInAppAds : MonoBehaviour
{
	SpriteRenderer render;
	
	BoxCollider2D myColl;

	/// <summary>
	/// Background behind the ad; turned on when a quarter is shown and off together with the sprite
	/// when offline.
	/// </summary>
	public SpriteRenderer renderBG;
	
	TestConnect Connect;
	
	// Ads link to Connect
	public string linkConnect;
	
	// is show only on Start Menu
	public bool isFirst;
	
	// Set variale get data from Server
	float TimeDelay;
	
	int numberToshow;
	
	float timeRun;
	
	bool GetTimeDelay;
	
	public void ResetTime()
	{
		timeRun = 0;
	}

	void Awake()
	{		
		if (GameObject.Find("LoadAdsApp") != null)
			Connect = GameObject.Find("LoadAdsApp").GetComponent<TestConnect>();

		render = gameObject.GetComponent<SpriteRenderer>();
		
		myColl = gameObject.GetComponent<BoxCollider2D>();
		
		// First call at once, then every second, so each quarter stays up for one second.
		InvokeRepeating ("ShowAds", 0, 1.0f);
	}
	
	bool IsLoadAds = false;
	
	void Update()
	{
		if (!Connect.Connected) 
		{
			if(render.sprite != null)
			{
				render.sprite = null;
				
				myColl.enabled = false;
				
				renderBG.enabled = false;
			}
		}
	}
	
	void GetTimeDelayGame()
	{
		if (!GetTimeDelay) {
			if (AppInAppGetter.TimeDelayImage_ZoneAC > 0) {
				TimeDelay = AppInAppGetter.TimeDelayImage_ZoneAC;
				
				GetTimeDelay = true;
			}
		}
	}
	
	/**
	 * Get game to show
	 **/
	void ShowAds()
	{				
		if (!IsLoadAds) {
			string link = string.Empty;
			
			Sprite imgshow = null;
			
			GameInit game;
			if(isFirst)
				game = AppInAppGetter.GetGame_ZoneAC();
			else
				game = AppInAppGetter.GetGame_ZoneACEnd();
			
			if (game != null) {
				link = game.GetLink ();
				
				imgshow = game.GetImage ();
			}
			
			if (Connect.Connected && link != null && link != string.Empty && imgshow != null) {
				
				renderBG.enabled = true;
				
				// Cycles 1, 2, 3, 4, 1…: the field starts at 0, and reaching 5 wraps back to 1.
				numberToshow ++;
				if(numberToshow == 5)
					numberToshow = 1;
							
				Texture2D tex = imgshow.texture;
				
				// The link must hold at least four comma-separated ids, listed top-left,
				// top-right, bottom-left, bottom-right, because each quarter below indexes its own
				// id.
				string[] ids = link.Split(new string[]{","},System.StringSplitOptions.None);
				
				// Split picture to 4 images
				if(numberToshow == 1)
				{
					// Rect origins are at the bottom-left, so quarter 1 is the bottom-left one and
					// uses ids[2]; for a 512×512 texture, quarter 2 is Rect(256, 0, 256, 256), the
					// bottom-right.
					render.sprite = Sprite.Create (tex, new Rect(0, 0, tex.width/2, tex.height/2), new Vector2(0.5f, 0.5f));
					linkConnect = ids[2];
				}
				else if(numberToshow == 2)
				{
					render.sprite = Sprite.Create (tex, new Rect(tex.width/2, 0, tex.width/2, tex.height/2), new Vector2(0.5f, 0.5f));
					linkConnect = ids[3];
				}
				else if(numberToshow == 3)
				{
					render.sprite = Sprite.Create (tex, new Rect(0, tex.height/2, tex.width/2, tex.height/2), new Vector2(0.5f, 0.5f));
					linkConnect = ids[0];
				}
				else if(numberToshow == 4)
				{
					render.sprite = Sprite.Create (tex, new Rect(tex.width/2, tex.height/2, tex.width/2, tex.height/2), new Vector2(0.5f, 0.5f));
					linkConnect = ids[1];
				}
				
				myColl.enabled = true;
			}
		}
	}
	
	void LoadRepeat()
	{
		IsLoadAds = false;
		
		ShowAds();
	}
	
	void OnMouseDown()
	{
		Application.OpenURL ("market://details?id=" + linkConnect);
	}
}
