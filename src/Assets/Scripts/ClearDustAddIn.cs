using UnityEngine;

public class ClearnDustAddIn : MonoBehaviour {
    int temp;
    public int numOfDust=1;
	// Use this for initialization
	void Start () {
        temp = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Counts calls. With numOfDust 3 it returns false, false, then true.
    /// </summary>
    public bool canDel()
    {
        temp++;
        if(temp <numOfDust)
        {
            return false;
        }
        return true;
    }
}
