/*
 * Sets up input and banner behaviour for a scene and routes the Escape key. Start changes every
 * GraphicRaycaster present at that moment and shows or hides the banner according to EnableBanner.
 * Escape closes the first open popup it finds, or else toggles the quit dialog through
 * showQuitDialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullScreen : MonoBehaviour {

	public GameObject DialogQuit;
	
	UnityEngine.UI.GraphicRaycaster[] gr;
	
	// enable show banner
	public bool EnableBanner;
	
	void Start () {

		// Use OnPointerEnter and OnPointerExit on UGUI
		gr = FindObjectsOfType(typeof(UnityEngine.UI.GraphicRaycaster)) as UnityEngine.UI.GraphicRaycaster[];
		if (gr != null)
			foreach (UnityEngine.UI.GraphicRaycaster graphicRaycaster in gr)
				graphicRaycaster.blockingObjects = UnityEngine.UI.GraphicRaycaster.BlockingObjects.All;

		if (EnableBanner) {
			MyAdsManager.ShowBanner();
		} else {
			MyAdsManager.HideBanner();
		}
	}
	
	void Update()
	{	
		if (Input.GetKeyDown (KeyCode.Escape)) {
			
			// GameObject.Find returns only active objects; the order sets priority: TermOfUse2,
			// then TermOfUse1, then xmlTems, then the quit dialog.
			if(GameObject.Find ("TermOfUse2") != null && GameObject.Find ("TermOfUse2").activeSelf)
			{
				GameObject.Find ("TermOfUse2").GetComponent<TermOfUse>().ClosePopup();
			}
			else if(GameObject.Find ("TermOfUse1") != null && GameObject.Find ("TermOfUse1").activeSelf)
			{
				GameObject.Find ("TermOfUse1").GetComponent<TermOfUse>().ClosePopup();
			}
			else if(GameObject.Find ("xmlTems") != null && GameObject.Find ("xmlTems").activeSelf)
			{
				GameObject.Find ("xmlTems").SetActive(false);
			}
			else if (DialogQuit != null)
			{
				showQuitDialog();
			}
		}
	}
	
	public void showQuitDialog()		
	{
		// Opening pauses audio and time and hides the banner; closing reverses all three.
		if (!DialogQuit.activeInHierarchy) {
			AudioListener.pause = true;
			Time.timeScale = 0;
			if(EnableBanner)
			{
				MyAdsManager.HideBanner();
			}
			DialogQuit.SetActive(true);
		}
		else
		{
			AudioListener.pause = false;
			Time.timeScale = 1;
			if(EnableBanner)
			{
				MyAdsManager.ShowBanner();
			}
			DialogQuit.SetActive(false);
		}
	}
}
