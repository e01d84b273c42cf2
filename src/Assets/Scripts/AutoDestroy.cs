using UnityEngine;

public class AutoDestroy : MonoBehaviour {
    public float timeToDestroy = 0.05f;
	// Use this for initialization
	void Start () {
        // The first call destroys the object, so it lives timeToDestroy seconds (0.05 s by
        // default) and the repeat never matters.
        InvokeRepeating("makeDestroy", timeToDestroy, timeToDestroy);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void makeDestroy()
    {
        Destroy(gameObject);
    }
}
