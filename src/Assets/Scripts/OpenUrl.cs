using UnityEngine;

public class OpenUrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Fires only when this object has a collider; opens GameManager.myURL.
	/// </summary>
	void OnMouseDown(){
		Application.OpenURL (GameManager.myURL);
	}
}
