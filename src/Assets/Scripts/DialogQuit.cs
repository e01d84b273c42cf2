/*
 * Runs the quit dialog in one of two layouts: online shows bg1, the rate button, frames, yes1/no1
 * and two ad images; offline shows bg2 and yes2/no2 only. Awake picks the layout once, and
 * OnEnable picks it again each time the dialog opens, also asking both images to load a zone B ad
 * when online. An image with nothing to show calls disableA, which switches the buttons and
 * background to the offline set. QuitGame and ContinueGame undo the audio and time pause that
 * FullScreen.showQuitDialog sets.
 */
using UnityEngine;

public class DialogQuit : MonoBehaviour {
	
	public GameObject rateButt;
	
	public GameObject bg1;
	public GameObject bg2;
	
	public GameObject frames;
	
	public GameObject no1;
	public GameObject no2;
	
	public GameObject yes1;
	public GameObject yes2;
	
	public GameObject img1;
	public GameObject img2;
	
	TestConnect Connect;
	
	/// <summary>
	/// Store id opened by MoreGame.
	/// </summary>
	public static string myURL = "com.example.BabyKitchenTime";
	
	void Start () {
	
	}

	/// <summary>
	/// Awake runs before the first OnEnable, so Connect is set by the time OnEnable reads it.
	/// </summary>
	void Awake()
	{
		Connect = GameObject.Find("LoadAdsApp").GetComponent<TestConnect>();
		
		if(Connect.Connected)
		{
			bg2.SetActive(false);
			bg1.SetActive(true);
			
			rateButt.SetActive(true);
			
			frames.SetActive(true);
						
			no1.SetActive(true);
			yes1.SetActive(true);
			
			no2.SetActive(false);
			yes2.SetActive(false);
			
			img1.SetActive(true);
			img2.SetActive(true);
		}
		else
		{
			rateButt.SetActive(false);
			
			bg1.SetActive(false);
			bg2.SetActive(true);
			
			frames.SetActive(false);
						
			no1.SetActive(false);
			yes1.SetActive(false);
			
			no2.SetActive(true);
			yes2.SetActive(true);
			
			img1.SetActive(false);
			img2.SetActive(false);
		}
	}

	void OnEnable()
	{
		if(Connect.Connected)
		{
			bg2.SetActive(false);
			bg1.SetActive(true);
			
			rateButt.SetActive(true);
			
			frames.SetActive(true);
						
			no1.SetActive(true);
			yes1.SetActive(true);
			
			no2.SetActive(false);
			yes2.SetActive(false);
			
			img1.SetActive(true);
			img2.SetActive(true);
			
			// Each image picks its own ad and may call disableA back if it has none.
			img1.GetComponent<AppInAppAdsZoneB>().ShowAds();
			
			img2.GetComponent<AppInAppAdsZoneB>().ShowAds();
		}
		else
		{
			rateButt.SetActive(false);
			
			bg1.SetActive(false);
			bg2.SetActive(true);
			
			frames.SetActive(false);
						
			no1.SetActive(false);
			yes1.SetActive(false);
			
			no2.SetActive(true);
			yes2.SetActive(true);
			
			// Hides each active image's renderer and collider before the objects are deactivated.
			if(img1.activeSelf)
			{
				img1.GetComponent<AppInAppAdsZoneB>().disableShit();
			}
			if(img2.activeSelf)
			{
				img2.GetComponent<AppInAppAdsZoneB>().disableShit();
			}
			
			img1.SetActive(false);
			img2.SetActive(false);
		}
	}
	
	public void disableA()
	{
		rateButt.SetActive(false);
		
		bg1.SetActive(false);
		bg2.SetActive(true);
		
		frames.SetActive(false);
					
		no1.SetActive(false);
		yes1.SetActive(false);
		
		no2.SetActive(true);
		yes2.SetActive(true);
	}
	
	void Update () {
	}
	
	public void QuitGame()
	{
		AudioListener.pause = false;
		Time.timeScale = 1;
		
		Application.Quit ();
	}
	
	public void ContinueGame()
	{
		AudioListener.pause = false;
		Time.timeScale = 1;
		
		// Shows the banner again only when the landscape camera's FullScreen has it enabled,
		// matching where showQuitDialog hid it.
		if (GameObject.Find ("CamLanscape").GetComponent<FullScreen>().EnableBanner) {
			MyAdsManager.ShowBanner();
		}
		
		this.gameObject.SetActive (false);
	}
	
	public void MoreGame()
	{
		Application.OpenURL ("market://details?id=" + myURL);
	}
	
	public void OtherGame()
	{
	}
}
