using UnityEngine;

public class CamareAutoFull : MonoBehaviour {

    /// <summary>
    /// Width divided by height, 5/3 ≈ 1.667. It is forced on the camera whatever the screen shape.
    /// </summary>
    public float myAspect = 1.6666666f;
	// Use this for initialization
	void Start () {
        camera.aspect = myAspect;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
