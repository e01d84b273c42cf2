/*
 * On click, calls the method named in mess on OJReceive via SendMessage, without error if nothing
 * handles it.
 */
using UnityEngine;

public class PressButtonInDialogQuit : MonoBehaviour {

	public string mess;	
	public GameObject OJReceive;
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnMouseDown()
	{
		OJReceive.SendMessage(mess, SendMessageOptions.DontRequireReceiver);
	}
}
