/*
 * Writes targetAnimatorStage into the integer parameter "stage" of the assigned Animator, at Start
 * and/or on click, as the two flags select.
 */
using UnityEngine;

public class ActiveOtherAnimtaor : MonoBehaviour {
    public Animator ani;
    public bool ActiveOnStart;
    public bool ActiveOnClick;
    public int targetAnimatorStage;
	// Use this for initialization
	void Start () {
        if(ActiveOnStart)
        {
            setOtherAnimatorValue(targetAnimatorStage);
        }
	}
    void OnMouseDown()
    {
        if(ActiveOnClick)
        {
            setOtherAnimatorValue(targetAnimatorStage);
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
    public void setOtherAnimatorValue(int i)
    {
        ani.SetInteger("stage", i);
    }
}
