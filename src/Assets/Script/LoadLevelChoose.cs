/*
 * Sets up a level-select button by comparing its level number with the highest unlocked level
 * saved under "Level". The current level gets a hint child, and higher levels are greyed out and
 * made unclickable.
 */
using UnityEngine;

public class LoadLevelChoose : MonoBehaviour {
    public int myLevel;
    int currentLevel;

    public GameObject myHint;
	// Use this for initialization
	void Start () {
        currentLevel = PlayerPrefs.GetInt("Level");
        if(myLevel == currentLevel)
        {
            Debug.Log("DKM");
            GameObject hint = (GameObject)Instantiate(myHint, transform.position, Quaternion.identity);
            hint.transform.parent = transform;
        }
        // For example, with a saved level of 3, buttons 4 and up are locked, button 3 gets the
        // hint, and 1–2 stay unchanged.
        if(myLevel > currentLevel)
        {
            UpdateColor();
            if (collider2D != null)
            {
                collider2D.enabled = false;
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void UpdateColor()
    {
        Debug.Log("UPDATE COLOR");
        if (GetComponent<SpriteRenderer>() != null)
        {
            GetComponent<SpriteRenderer>().color = Color.gray;
        }
        foreach(Transform temp in transform)
        {
            temp.GetComponent<SpriteRenderer>().color = Color.gray;
        }
    }
}
