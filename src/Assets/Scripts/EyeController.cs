using UnityEngine;

public class EyeController : MonoBehaviour {
    Vector3 center;
	// Use this for initialization
	void Start () {
        center = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0;
        Vector3 Dir = mousePos - center;
        // Unit direction times 0.03, so the pupil sits 0.03 units off its rest point toward the
        // cursor.
        Dir = Dir / Dir.magnitude;
        Dir = Dir * 0.03f;
        transform.localPosition = center + Dir;
   
	}
}
