using UnityEngine;

/// <summary>
/// Popup behaviour: opens a privacy page for the selected npt value, loads the HomeLoading scene on
/// OK, and hides or destroys itself; FullScreen calls ClosePopup on Escape.
/// </summary>
public class TermOfUse : MonoBehaviour {
	
	public enum NPT
	{
		OZON
	}
	public NPT npt;

	void Awake()
	{	
	}
	
	void Update()
	{
	}

	public void OpenLinkHome()
	{
		switch (npt) 
		{
			case NPT.OZON:				
				Application.OpenURL("http://www.studio.example/privacy/");
				break;
		}
	}

	public void PressOK()
	{
		Application.LoadLevel("HomeLoading");
	}
	
	public void ClosePopup()
	{
		gameObject.SetActive(false);
	}
	
	public void DestroyPopup()
	{
		Destroy (gameObject);
	}
}
