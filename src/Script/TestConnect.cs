using UnityEngine;
using System.Collections;

/// <summary>
/// Polls connectivity: Update starts a check whenever Tested is false; the coroutine requests a
/// fixed address, sets Connected from whether it failed, then 1.5 seconds later ActiveTest clears
/// Tested so Update starts the next check. Connected stays false until the first request finishes.
/// </summary>
public class TestConnect : MonoBehaviour {
	
	public bool Connected;
	
	bool Tested;

	void Start () {
	
	}
	
	void Update()
	{
		if (!Tested) {
			
			Tested = true;
			StartCoroutine(checkInternetConnection());
		}
	}
		
	IEnumerator checkInternetConnection(){
		
		WWW www    = new WWW ("http://google.com");
		
		yield return www;
		
		if (www.error == null) {
			
			Connected = true;
		} else {
			Connected = false;
			www = null;
		}

		Invoke("ActiveTest", 1.5f);
	}

	void ActiveTest()
	{
		Tested = false;
	}
	
	/// <summary>
	/// Can set Connected false when unreachable, never true.
	/// </summary>
	public bool InternetConnect()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) 
		{
			Connected = false;
			return false;
		}
		
		return true;
	}
}
