/*
 * Acts as a modal dialog. On Start it makes every GraphicRaycaster blocked by all objects, pauses
 * audio and, when a BannerControl exists, freezes time. Escape destroys the dialog, and OnDestroy
 * restores time scale and audio.
 */
using UnityEngine;

public class DialogExitAddon : MonoBehaviour {
     BannerControl bc;
     UnityEngine.UI.GraphicRaycaster[] gr;
	// Use this for initialization
	void Start () {
        bc = FindObjectOfType(typeof(BannerControl)) as BannerControl;
        gr =FindObjectsOfType(typeof(UnityEngine.UI.GraphicRaycaster)) as UnityEngine.UI.GraphicRaycaster[];
        if (gr != null)
        {
            foreach (UnityEngine.UI.GraphicRaycaster temp in gr)
            {
                temp.blockingObjects = UnityEngine.UI.GraphicRaycaster.BlockingObjects.All;
            }
        }
        if(bc != null)
        {
            // Time is frozen here and restored in OnDestroy only when a BannerControl was found,
            // which keeps both steps paired.
            Time.timeScale = 0;
        }
        AudioListener.pause = true;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Destroy(this.gameObject);
        }
	}
    void OnDestroy()
    {
        if(bc != null)
        {
            Time.timeScale = 1;
        }
        AudioListener.pause = false;
    }
}
