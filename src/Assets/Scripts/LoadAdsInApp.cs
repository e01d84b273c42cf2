/*
 * Downloads the zone AC ads and survives scene loads. Start requests XML from LinkServer; the
 * first two children of the second top-level node give an id string and an image URL. Both values
 * go to ParseDataServer for zone AC and to ParseDataServerEnd for zone AC end, each of which sizes
 * its zone array, splits out the URL and starts an image download. When an image arrives it is
 * turned into a full-texture sprite and pushed with its id; a failed request leaves both zones
 * unallocated, so their getters return null.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class LoadAdsInApp : MonoBehaviour {

	// link to Server
	public string LinkServer;	
	string XmlData;	
	float TimeRequest;
	float timeRun;
	bool Requested;	
	string GooglePlayID;	
	string ImageLink;	
	bool IsRequest;
	bool CountTime;
	string linkID;
	string linkImg;
   	string[] ListDatagame;	
	string[] ListDatagameEnd;	
	string linkIDEnd;
	string linkImgEnd;
	int indexGame;

	// Singleton object
	void Awake()
	{		
		DontDestroyOnLoad(gameObject);
	}
	
	void Update()
	{
	}

	void Start()
	{
		RequestFromServer ();
	}

	public void RequestFromServer()
	{
		WWW www = new WWW(LinkServer);
		
		StartCoroutine(WaitForRequestData(www));
	}
	
	IEnumerator WaitForRequestData(WWW www)
	{		
		yield return www;
		
		// check for errors
		if (www.error == null)
		{
			XmlData = www.text;

			XmlDocument doc = new XmlDocument();
			// A null resolver keeps LoadXml from fetching external DTDs or entities.
			doc.XmlResolver = null;
			doc.LoadXml(XmlData);

			string gifID1 = doc.ChildNodes[1].ChildNodes[0].InnerText;
			string gifimg1 = doc.ChildNodes[1].ChildNodes[1].InnerText;
			ParseDataServer (gifID1, gifimg1);
			ParseDataServerEnd (gifID1, gifimg1);
		}
	}	
	
	IEnumerator WaitForGetImage(WWW www)
	{
		yield return www;

		if (www.error == null)
		{
			Texture2D tex = www.texture;
			
			Sprite mySprite = Sprite.Create (tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			
			AppInAppGetter.PushGame_ZoneAC(linkID, mySprite);
		}
		else
		{
			// An empty link and null sprite, which AppInAppAds treats as nothing to show.
			AppInAppGetter.PushGame_ZoneAC(string.Empty, null);
		}
	}
	
	public void ParseDataServerEnd(string gifID1, string gifimg1)
	{
		// The trailing '|' makes the split give two entries, e.g. "a,b,c,d###url|" →
		// ["a,b,c,d###url", ""], so the zone array gets length 2 and only entry 0 is fetched.
		string temp = gifID1 + "###" + gifimg1 + "|";
		
		ListDatagameEnd = temp.Split (new char[]{'|'});
		
		AppInAppGetter.SetLengthGameZoneACEnd (ListDatagameEnd.Length);		
		
		ParseDataGameEnd ();
	}

	public void ParseDataGameEnd()
	{
		string[] tempGame2 = ListDatagameEnd[0].Split (new string[]{"###"},System.StringSplitOptions.None);
		
		linkIDEnd = tempGame2[0];
		
		linkImgEnd = tempGame2[1];
		
		WWW image = new WWW (tempGame2[1]);
		
		StartCoroutine(WaitForGetImageEnd(image));
	}
	
	IEnumerator WaitForGetImageEnd(WWW www)
	{
		yield return www;

		if (www.error == null)
		{
			Texture2D tex = www.texture;
			
			Sprite mySprite = Sprite.Create (tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			
			AppInAppGetter.PushGame_ZoneACEnd(linkIDEnd, mySprite);
		}
		else
		{
			AppInAppGetter.PushGame_ZoneACEnd(string.Empty, null);
		}
	}

	public void ParseDataServer(string gifID1, string gifimg1)
	{
		// Set before the array is sized.
		AppInAppGetter.TimeDelayImage_ZoneAC = 2;
		
		string temp = gifID1 + "###" + gifimg1 + "|";
		
		ListDatagame = temp.Split (new char[]{'|'});
		
		AppInAppGetter.SetLengthGameZoneAC (ListDatagame.Length);		
		
		ParseDataGame ();
	}

	public void ParseDataGame()
	{
		// Splits "ids###url" into the id string and the image URL; indexGame is 0 on the single
		// call made here.
		string[] tempGame2 = ListDatagame[indexGame].Split (new string[]{"###"},System.StringSplitOptions.None);
		
		linkID = tempGame2[0];
		
		linkImg = tempGame2[1];
		
		indexGame ++;
		
		WWW image = new WWW (tempGame2[1]);
		
		StartCoroutine(WaitForGetImage(image));
	}
}
