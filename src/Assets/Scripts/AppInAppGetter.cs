/*
 * Holds the downloaded ads for zones AC, AC end and B in static arrays shared by the loaders and
 * the display scripts. A loader first calls SetLength for a zone, which allocates its array, then
 * pushes entries as images arrive; the display scripts read entries back through the GetGame
 * methods, which return null while a zone has length 0.
 */
using UnityEngine;

public class AppInAppGetter : MonoBehaviour {
	
	public static GameInit[] games_zoneAC = null;

	public static GameInit[] games_zoneB;		

	public static GameInit[] games_zoneACEnd;		
	
	public static float TimeDelayImage_ZoneAC;

	public static float TimeDelayImage_ZoneB;

	public static bool LoadAdsDone_ZoneAC;

	public static bool LoadAdsDone_ZoneB;
	
	public static int LengthZoneAC;	

	public static int LengthZoneB;	
	
	public static int LengthZoneACEnd;
	
	private static int CountGameIDPush_ZoneAC;	
	
	private static int CountGameIDPush_ZoneACEnd;	
	
	private static int indexGame_ZoneACEnd;
	
	private static int CountGameIDPush_ZoneB;	
	
	private static int indexGame_ZoneAC;
	
	private static int indexGame_ZoneB;
	
	private static int checkForReapeat;
	
	private static int prevZoneUsed;
	
	public static void SetLengthGameZoneACEnd(int length)
	{
		LengthZoneACEnd = length;
		games_zoneACEnd = new GameInit[length];
	}
	
	/// <summary>
	/// Must run before PushGame_ZoneAC, which writes into the array made here; the push counter is
	/// not reset.
	/// </summary>
	public static void SetLengthGameZoneAC(int length)
	{
		LengthZoneAC = length;
		games_zoneAC = new GameInit[length];
	}

	public static void SetLengthGameZoneB(int length)
	{
		LengthZoneB = length;
		games_zoneB = new GameInit[length];
	}
	
	public static void PushGame_ZoneAC(string IdApp, Sprite imgAds)
	{		
		// Fills slots in order; once the counter reaches the length it writes slot 0 without
		// advancing, e.g. length 2: A→0, B→1, C→0, then D→0 again with the counter at 1.
		if (CountGameIDPush_ZoneAC < LengthZoneAC) {
			
			games_zoneAC[CountGameIDPush_ZoneAC] = new GameInit(IdApp, imgAds);
			
			CountGameIDPush_ZoneAC++;
		} else {
			CountGameIDPush_ZoneAC = 0;
			
			games_zoneAC[CountGameIDPush_ZoneAC] = new GameInit(IdApp, imgAds);		
		}
	}
	
	public static void PushGame_ZoneACEnd(string IdApp, Sprite imgAds)
	{		
		if (CountGameIDPush_ZoneACEnd < LengthZoneACEnd) {
			
			games_zoneACEnd[CountGameIDPush_ZoneACEnd] = new GameInit(IdApp, imgAds);
			
			CountGameIDPush_ZoneACEnd++;
		} else {
			CountGameIDPush_ZoneACEnd = 0;
			
			games_zoneACEnd[CountGameIDPush_ZoneACEnd] = new GameInit(IdApp, imgAds);
		}
	}

	public static GameInit GetGame_ZoneACEnd()
	{
		if (LengthZoneACEnd == 0)
			return null;
		
		return games_zoneACEnd [0];
	}
	
	public static void PushGame_ZoneB(string IdApp, Sprite imgAds)
	{		
		if (CountGameIDPush_ZoneB < LengthZoneB) {
			
			games_zoneB[CountGameIDPush_ZoneB] = new GameInit(IdApp, imgAds);
			
			CountGameIDPush_ZoneB++;
		} else {
			CountGameIDPush_ZoneB = 0;
			
			games_zoneB[CountGameIDPush_ZoneB] = new GameInit(IdApp, imgAds);		
		}
	}
	
	/// <summary>
	/// Only slot 0 is read; it is still null while its image downloads, which callers check.
	/// </summary>
	public static GameInit GetGame_ZoneAC()
	{		
		if (LengthZoneAC == 0)
			return null;
		
		return games_zoneAC [0];
	}
	
	public static GameInit GetGame_ZoneB()
	{		
		if (LengthZoneB == 0)
			return null;
		
		// Chooses among the first four slots at most.
		indexGame_ZoneB = Random.Range (0, Mathf.Min (4, LengthZoneB));
		
		// Every second call rerolls until the index differs from the one stored on the call
		// before; e.g. the first call picks 2 and stores it, the second picks 2 again and rerolls
		// within 0–2 until it gets 0 or 1. DialogQuit asks for two images in a row, so while this
		// counter is in step those two differ.
		checkForReapeat++;
		if(checkForReapeat == 2)
		{
			checkForReapeat = 0;
			
			while(indexGame_ZoneB == prevZoneUsed && LengthZoneB > 1)
			{
				indexGame_ZoneB = Random.Range (0, Mathf.Min (3, LengthZoneB));
			}
		}
		else
		{
			prevZoneUsed = indexGame_ZoneB;
		}
		
		return games_zoneB [indexGame_ZoneB];
	}
	
}
