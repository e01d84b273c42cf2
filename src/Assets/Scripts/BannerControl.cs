using UnityEngine;

/// <summary>
/// Carries no logic. DialogExitAddon checks only whether one exists to decide whether to freeze
/// game time.
/// </summary>
public class BannerControl : MonoBehaviour {
    public bool showBanner;
    public bool hideBanner;
    public bool showInterstitial;
	// Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
    private void Update()
    {
    }
}
