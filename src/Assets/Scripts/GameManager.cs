/*
 * Holds game-wide audio and scene state in static fields, so other scripts can call it without
 * holding a reference. Start copies the instance's AudioSource and good and bad clip arrays into
 * statics. PauseSound, PlaySound, PlayGood and PlayBad therefore only work after some GameManager
 * has started. LoadLevel stores the target scene name and opens the "Loading" scene, whose
 * LoadingScript reads nextLevelname when its countdown ends.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	private static AudioSource myAu;
	public static int numAdsShow = 0;
	public AudioClip[] backMusic;
	public AudioClip[] Au_good;
	public AudioClip[] Au_bad;
	private static GameObject _HomeDialog;
	private static GameObject _QuitDialog;
	public static string nextLevelname;
	public GameObject WinnerEffect;
	public GameObject QuitDialog;

	private static AudioClip[] Au_good_temp;
	private static AudioClip[] Au_bad_temp;

	private static float soundLength;

	public static string myURL = "market://search?q=pub:Example+Games";

	public static void LoadLevel(string nameLevel){
		nextLevelname = nameLevel;
		Application.LoadLevel ("Loading");
	}

	public void changeBackGround(int ID){
		audio.clip = backMusic[ID];
		audio.Play ();
	}

	void Awake(){

	}
	
	// Use this for initialization
	void Start () {
		myAu = audio;
		Au_bad_temp = Au_bad;
		Au_good_temp = Au_good;
	}
	
	// Update is called once per frame
	void Update () {
	}


	public static void PauseSound(){
		myAu.Pause ();
	}

	public static void PlaySound(){
		myAu.Play ();
	}


	public static void PlayGood(){
		// int Random.Range excludes the upper bound, so every index from 0 to Length-1 can be
		// chosen.
		AudioClip soundPick2Play = Au_good_temp[Random.Range(0, Au_good_temp.Length)];
		AudioSource.PlayClipAtPoint (soundPick2Play, Vector3.zero);
		// Records the clip length so that callers such as SoundPlayAddon can time an animation to
		// it through getSoundLength.
		soundLength = soundPick2Play.length;
	}

	public static void PlayBad(){
		AudioClip soundPick2Play = Au_bad_temp[Random.Range(0, Au_bad_temp.Length)];
		AudioSource.PlayClipAtPoint (soundPick2Play, Vector3.zero);
		soundLength = soundPick2Play.length;
	}

	public static float getSoundLength(){
		return soundLength;
	}

	public static void showHomeDialog(){
	}

	void OnDestroy(){
	}
}
