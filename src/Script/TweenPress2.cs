using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Gives a sprite button press feedback, then an optional callback. A click runs Press, which
/// shrinks the object to 0.8 scale over timeEff; PressUp grows it back over timeEff, and CallBack
/// clears IsPress and sends MessageCallback to OJCallback when EnableCallback is set. So the
/// callback fires about 2×timeEff after the click, e.g. 0.2 s for timeEff 0.1, and clicks in
/// between are ignored.
/// </summary>
public class TweenPress2 : MonoBehaviour {

	public bool EnableCallback;
	public GameObject OJCallback;
	public string MessageCallback;
	public float timeEff;
	bool IsPress;
	public bool DisableAnimator;
	
	void OnMouseUpAsButton()
	{	   
		Press ();		
	}	
	
	void FinishTweenPress()
	{
		IsPress = false;
	}

	public void Press()
	{
		if (!IsPress) {
			
			// Stops the Animator and resets scale and rotation so the tween starts from a fixed
			// pose.
			if(DisableAnimator)
			{
				GetComponent<Animator>().enabled = false;
				transform.localScale = new Vector3(1, 1, 1);
				transform.localRotation = Quaternion.Euler(Vector3.zero);
			}
			
			IsPress = true;
						
			TweenParms tweenParms = new TweenParms();
			tweenParms.Prop("localScale", new Vector3(0.8f, 0.8f, 1));
			
			HOTween.To(transform, timeEff, tweenParms);										

			Invoke("PressUp", timeEff);
		}
	}

	void PressUp()
	{
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("localScale", new Vector3(1, 1, 1));
		
		HOTween.To(transform, timeEff, tweenParms);	

		Invoke("CallBack", timeEff);
	}

	void CallBack()
	{
		FinishTweenPress ();
		
		if (EnableCallback) {
			OJCallback.SendMessage(MessageCallback, SendMessageOptions.DontRequireReceiver);
		}
	}
}
