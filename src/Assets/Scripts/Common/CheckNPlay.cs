/*
 * Waits until this object has no children left, then spawns the effect prefab at the animated or
 * moved object and, three seconds later, finishes in NextSt. With an Animator it sets the "stage"
 * integer to 1. Otherwise it shows myO and tweens it to newPos, and iTween then calls ReUpdate on
 * myO so that a Drag there takes the new spot as its start. isDone keeps the check from firing
 * twice.
 */
using UnityEngine;

public class CheckNPlay : MonoBehaviour {
    public Animator myAni;
    public GameObject myO;
    public Transform newPos;
    public GameObject effect;

    bool isDone;
	// Use this for initialization
	void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
        if (isDone) return;

        if (transform.childCount <= 0)
        {
            //dung animation
            if (myAni != null)
            {
                //add effect
                if (effect != null)
                {
                    Instantiate(effect, myAni.transform.position, Quaternion.identity);
                }

            }
            else
            {
                //add effect
                if (effect != null)
                {
                    Instantiate(effect, myO.transform.position, Quaternion.identity);
                }
            }

            Invoke("NextSt", 3f);

            isDone = true;
        }
	}

    void NextSt()
    {
        if (myAni != null)
        {
            myAni.SetInteger("stage", 1);
            Destroy(this);
        }
        else
        {
            Debug.Log("Move"+myO.name);
            
            //nếu mà object đang bị ẩn, thì cho hiện lên
            if (!myO.activeSelf)
            {
                myO.SetActive(true);
            }
            iTween.MoveTo(myO, iTween.Hash("position", newPos.position, "time", 1, "oncomplete", "ReUpdate"));
        }
    }

    void OnE()
    {
        // Makes myO's current local position the Drag home before this component removes itself.
        Drag d = myO.GetComponent<Drag>();
        if (d != null)
        {
            d.setStartPoint(myO.transform.localPosition);
        }

        Destroy(this);
    }
}
