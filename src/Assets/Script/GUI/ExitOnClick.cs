using UnityEngine;

public class ExitOnClick : MonoBehaviour
{
	public GameObject thing2Del;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnMouseDown ()
	{
		// Clicking destroys the assigned object; the removal happens at the end of the frame.
		Destroy(thing2Del);
	}
}
