using UnityEngine;

public class UpdateLevel : MonoBehaviour {
    public int LevelToUnlock;
	// Use this for initialization
	void Start () 
    {
	}
	
   void OnMouseDown()
   {
       int levelSave = PlayerPrefs.GetInt("Level");
       // Only raises the saved level; clicking an earlier unlock never lowers it.
       if (levelSave < LevelToUnlock)
       {
           PlayerPrefs.SetInt("Level", LevelToUnlock);
           PlayerPrefs.Save();
       }

   }
	// Update is called once per frame
	void Update () {
	
	}
}
