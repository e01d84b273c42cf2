/*
 * Downloads the zone B ads and survives scene loads. The XML's second top-level node gives a
 * comma-separated id list and one image URL; the list sizes the zone B array, and the image is
 * downloaded once and cut into four quarters. setImage then pushes the ids one by one, each with
 * the quarter of the same index, chaining through ParseDataGame("NONE"), which skips a new
 * download.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class LoadAdsInApp_ZoneB : MonoBehaviour {
	
	// link to Server
	public string LinkServer;	
	string XmlData;	
	float TimeRequest;
	float timeRun;
	bool Requested;
	Sprite mySprite;
	Sprite[] mSprites;
	string GooglePlayID;	
	string ImageLink;	
	bool IsRequest;
	bool CountTime;
	string linkID;
	string linkImg;
   	string[] ListDatagame;	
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

			// Responses of 1000 characters or more are ignored, leaving zone B at length 0.
			if(XmlData.Length < 1000)
			  ParseDataServer (XmlData);
		} 
	}	
	
	IEnumerator WaitForGetImage(WWW www)
	{
		yield return www;

		Debug.Log (www);
		
		if (www.error == null)
		{
			Texture2D tex1 = www.texture;		
			mSprites = new Sprite[4];
			// Quarter indexes follow reading order (0 top-left, 1 top-right, 2 bottom-left, 3
			// bottom-right) because Rect y counts up from the bottom.
			mSprites [2] = Sprite.Create (tex1, new Rect(0.0f, 0.0f, tex1.width/2, tex1.height/2), new Vector2(0.5f, 0.5f));
			mSprites [3] = Sprite.Create (tex1, new Rect(tex1.width/2, 0, tex1.width/2, tex1.height/2), new Vector2(0.5f, 0.5f));
			mSprites [0] = Sprite.Create (tex1, new Rect(0, tex1.height/2, tex1.width/2, tex1.height/2), new Vector2(0.5f, 0.5f));
			mSprites [1] = Sprite.Create (tex1, new Rect(tex1.width/2, tex1.height/2, tex1.width/2, tex1.height/2), new Vector2(0.5f, 0.5f));
		}
		setImage ();
	}
	
	void setImage()
	{
		// If the download failed, mSprites stays null and each id is pushed with a null sprite;
		// e.g. ids "a,b,c" with an image push a with top-left, b with top-right, c with
		// bottom-left.
		AppInAppGetter.PushGame_ZoneB(linkID, mSprites == null ? null : mSprites[indexGame]);
				
		indexGame ++;
		if(indexGame < ListDatagame.Length)
		{
			ParseDataGame ("NONE");
		}
	}

	void ParseDataServer(string data)
	{
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;

		doc.LoadXml(data);

		string ids = doc.ChildNodes[1].ChildNodes[0].InnerText;
		
		ListDatagame = ids.Split (new char[]{','});
		
		AppInAppGetter.SetLengthGameZoneB (ListDatagame.Length);		
		
		ParseDataGame (doc.ChildNodes[1].ChildNodes[1].InnerText);
	}

	public void ParseDataGame(string imageLink)
	{
		linkID = ListDatagame[indexGame];
		
		if (imageLink != "NONE") 
		{
			WWW image = new WWW (imageLink);
			
			StartCoroutine(WaitForGetImage(image));
		}
		else
		setImage ();
	}
}
