using UnityEngine;
using System;

/// <summary>
/// Pairs a store id string with its ad sprite, one entry in an AppInAppGetter zone array.
/// </summary>
[Serializable()]
public class GameInit
{
	public string link;
	public Sprite imgShow;

	public GameInit()
	{
	}

	public GameInit(string linkNew, Sprite sprite)
	{
		link = linkNew;
		imgShow = sprite;
	}

	public string GetLink()
	{
		// ToString throws if link is null; the loaders push string.Empty, not null, when a
		// download fails.
		return link.ToString ();
	}

	public Sprite GetImage()
	{
		return imgShow;
	}

	public void SetLink(string s)
	{
		link = s;
	}

	public void SetImage(Sprite img)
	{
		imgShow = img;
	}

	public void ShowInfo()
	{
	}
}
