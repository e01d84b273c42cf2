/*
 * Counts completion reports from ClearDust. Each OnShow call raises tempNum, and once numOfDust
 * reports arrive it activates myO and tweens it to newPos. onE then gives any Drag on myO that
 * local position as its start point. isshow makes the reveal happen once.
 */
using UnityEngine;

public class checkClearnDoneNNext : MonoBehaviour
{
    int tempNum;
    bool isshow;


    public Transform newPos;
    ClearDust[] myClearns;
    public GameObject myO;
    public int numOfDust = 1;
    // Use this for initialization
    void Start()
    {
        isshow = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isshow)
        {
            return;
        }
    }

    public void OnShow()
    {
        if(isshow)
        {
            return;
        }
        // With numOfDust 3, the first two calls return early and the third reveals myO.
        tempNum++;
        if(tempNum <numOfDust)
        {
            return;
        }
        isshow = true;
        myO.SetActive(true);
        // newPos is passed as a Transform; iTween moves myO to its position.
        iTween.MoveTo(myO, iTween.Hash("position", newPos,
   "time", 1,
   "oncomplete", "onE",
   "oncompletetarget", gameObject));
    }

    void onE()
    {
        Drag temp = myO.GetComponent<Drag>();
        if(temp !=null)
        {
            temp.setStartPoint(myO.transform.localPosition);
        }
    }

    bool isClearnDone()
    {
        foreach (ClearDust temp in myClearns)
        {
            if (temp != null)
            {
                return false;
            }
        }
        return true;
    }

    void OnDisable()
    {
    }
}
