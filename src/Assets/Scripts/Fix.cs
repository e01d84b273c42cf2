using UnityEngine;

public class Fix : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        foreach (Transform temp in transform)
        {
            // Done in Awake so children are already 0.4 units lower when any Start runs.
            temp.position = temp.position + new Vector3(0, -0.4f, 0);
        }
	}

    void Start()
    {

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
