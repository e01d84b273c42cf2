using UnityEngine;

public class AnimationWare : MonoBehaviour {
    Animator ani;
	// Use this for initialization
	void Start () {
        ani = GetComponent<Animator>();
        ani.speed = 0;
        // The integer overload excludes the maximum, so the start delay is exactly 1 or 2 seconds.
        Invoke("Ready2Go", Random.Range(1, 3));
	}
    void Ready2Go()
    {
        ani.speed = Random.Range(0.5f, 1f);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
