using UnityEngine;

public class CoutineButton : MonoBehaviour {
    void Awake()
    {
    }
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnMouseDown()
    {
        // Needs a parent. Destroying the parent also destroys this object.
        GameObject parent = this.transform.parent.gameObject;
        Debug.Log("AAAAAAAAA" + parent.name);
        Destroy(parent);
    }
}
