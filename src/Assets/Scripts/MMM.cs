/*
 * Tweens this object with iTween between a start position set in Awake and a computed end
 * position. Each position comes either from a referenced Transform or from an offset to the
 * original spot. The move runs on Start, on click, or both. On completion, onC hands the reached
 * local position to any Drag and resets any ColliderHint.
 */
using UnityEngine;

public class MMM : MonoBehaviour {
    
     public  bool playOnClick;
     public STARTPOSTIONMODE StartMode;
     public STARTPOSTIONMODE EndMode;
     public Transform startPoint;
     public Vector3 startOffsetPos;
     public Transform endPoint;
     public Vector3 endOffsetPos;
     public bool isLocal;
     public bool playOnStart = true;
    private Vector3 endP;
     public iTween.LoopType looptype;
     public iTween.EaseType easetype;
     public  float time;
     public  float delay;
    /// <summary>
    /// Chooses whether a position comes from the referenced Transform or from the original position
    /// plus an offset; used for both start and end.
    /// </summary>
    public enum STARTPOSTIONMODE
    {
        USEOFFSETPOS,
        USEDIRECTPOS
    }
	// Use this for initialization
	void Awake () {
        // The base position comes from a RectTransform, so one must be present. Both offsets count
        // from this spot: with origin (0,0,0), startOffset (0,3,0) and endOffset (0,-1,0), the
        // object starts at y 3 and moves to y -1.
        Vector3 startP = GetComponent<RectTransform>().position;
        if (StartMode == STARTPOSTIONMODE.USEDIRECTPOS)
        {
            // DIRECTPOS modes require startPoint or endPoint to be assigned.
            transform.position = startPoint.position;
        }
        if (StartMode == STARTPOSTIONMODE.USEOFFSETPOS)
        {
            transform.position = startP + startOffsetPos;
        }
        if (EndMode == STARTPOSTIONMODE.USEDIRECTPOS)
        {
            endP = endPoint.position;
        }
        if(EndMode ==STARTPOSTIONMODE.USEOFFSETPOS)
        {
            endP = startP + endOffsetPos;
        }
	}
	
    void Start()
    {
        if (playOnStart)
        {
            doAction();
        }
      
    }

    void onC()
    {
        Drag temp = GetComponent<Drag>();
        if(temp !=null)
        {
            // Gives Drag the position reached by the tween instead of the original one.
            temp.setStartPoint(transform.localPosition);
        }
        ColliderHint tempH = GetComponent<ColliderHint>();
        if(tempH !=null)
        {
            tempH.Reset();
        }
       
    }

	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        if (playOnClick)
        {
            doAction();
        }
    }

    void doAction()
    {
        // endP is computed in world space; with islocal set, it is applied as a local position.
        iTween.MoveTo(gameObject, iTween.Hash("position", endP,
          "easetype", easetype,
          "time", time,
          "delay", delay,
          "oncomplete", "onC",
          "looptype", looptype,
          "islocal", isLocal
           ));
    }
}
