/*
 * Fires a configurable set of actions on other objects once a trigger condition is met: on start,
 * on click, on entering a target collider, on its own destruction, or when Update polls a
 * condition such as child counts, a stopped Animator, checker objects or cleared dust. Every
 * trigger goes through ActiveThing, which runs doActive at once or after delayTime. doActive walks
 * thing2controls with the parallel action2controls and canFly arrays, activating, hiding, toggling
 * colliders, enabling Drag or destroying each entry. It can do this through one-second iTween
 * slides whose completion callbacks come back to activeThing, DisactiveThing or DelThing. An
 * assigned but inactive checker object suspends both polling and actions.
 */
using UnityEngine;
using System;

public class ActiveOther : MonoBehaviour {
    public enum ACTIVEMODE{
        ACTIVE,
        DISACTIVE,
        ACTIVECOLLIDER,
        DISACTIVECOLLIDER,
        DESTROY,
        ACTIVEDRAG
    }
    private TestConnect Connect;
    public bool isEnd;
    public GameObject menu1;
    public GameObject menu2;    
    private bool showEndOnce = true;
    /// <summary>
    /// thing2controls, action2controls and canFly are read by the same index, so action2controls
    /// needs at least as many entries as thing2controls, and so does canFly whenever useFlyEffect
    /// is on.
    /// </summary>
    public GameObject[] thing2controls;
    public ACTIVEMODE[] action2controls;
    public bool[] canFly;
    public bool useFlyEffect;
    /// <summary>
    /// Offsets used in fly mode: objects appear from position+invisionOffset and slide to
    /// position+visionOffset, or leave toward position+invisionOffset.
    /// </summary>
    public Vector3 visionOffset;
    public Vector3 invisionOffset;
    public bool ActiveOnStart;
    public bool ActiveOnDestroy;
    public bool ActiveOnClick;
    public bool ActiveIfAnimationZero;

    public bool ActiveIfNoChild;
    /// <summary>
    /// Fires when the child count equals numChild exactly; with numChild 2 it fires as the children
    /// drop from 3 to 2.
    /// </summary>
    public bool ActiveIfHaveNumChild;
    public int numChild;

    public bool ActiveIfOnTarget;
    public Collider2D target;

    public bool useChecker;
    public GameObject[] checkers;
    public bool ActiveIfcheckerDellAll;
    public bool ActiveIfcheckerNoChild;
    public bool ActiveIfDustClearn;
    public bool ActiveIfcheckerNoCollider;

    public bool SayOnAction;
    public ClearDust myDust;

    public bool usedelay;
    public bool DelColOnAction;    
    public bool DestroyMeAfterActive;
    public bool DelThisScriptOnDone;
    public float delayTime;
    public GameObject winEffect;
    public AudioClip soundOnAction;
    public GameObject checker;
    /// <summary>
    /// Set at the end of doActive; it stops Update polling and suppresses winEffect on later runs.
    /// </summary>
    bool isDone;
    /// <summary>
    /// Set by OnApplicationQuit so objects torn down on quit do not fire ActiveOnDestroy actions.
    /// </summary>
    bool isShuttingDown;
    Vector3 correctPos;
    bool onTarget;
    SoundSay say;
	// Use this for initialization
    void Awake()
    {
       
    }
	void Start () {
       
        isDone = false;
        if (ActiveOnStart)
        {
            ActiveThing();
        }
        if (SayOnAction)
        {
            say = FindObjectOfType(typeof(SoundSay)) as SoundSay;
        }
	}
	
	// Update is called once per frame
	void Update () {
        // An assigned checker that is inactive pauses all polling, which resumes once the checker
        // becomes active again.
        if(checker != null && !checker.activeSelf)
        {
            return;
        }
        if (isDone)
        {
            return;
        }
        if(ActiveIfNoChild)
        {
            if(transform.childCount == 0)
            {
                Debug.Log(this.gameObject.name+"ZERO ACTIVE");
                // Each poll flag is cleared as it fires, so a condition triggers at most once,
                // even while a delayed doActive has not yet set isDone.
                ActiveIfNoChild = false;
                ActiveThing();
            }
        }
        if(ActiveIfHaveNumChild)
        {
            if (transform.childCount == numChild)
            {
                Debug.Log(this.gameObject.name + "NUM ACTIVE");
                ActiveIfHaveNumChild = false;
                ActiveThing();
            }
        }
        if (ActiveIfAnimationZero)
        {
            // Fires once something else sets this Animator's speed to zero; an Animator component
            // must be present on this object.
            if (this.GetComponent<Animator>().speed == 0)
            {
                ActiveIfAnimationZero = false;
                ActiveThing();
            }
        }
        if (useChecker)
        {            
            if(ActiveIfcheckerDellAll)
            {
                if (checker_delAll())
                {
                    ActiveIfcheckerDellAll = false;
                    ActiveThing();
                }
            }
            if (ActiveIfcheckerNoCollider)
            {
                if (checker_noCol())
                {
                    ActiveIfcheckerNoCollider = false;
                    ActiveThing();
                }
            }
            if (ActiveIfcheckerNoChild )
            {
                if (checker_noChild())
                {
                    ActiveIfcheckerNoChild = false;
                    ActiveThing();
                }
            }
           
        }
        if(ActiveIfDustClearn)
        {
            if(myDust.checkDone())
            {
                ActiveIfDustClearn = false;
                ActiveThing();
                
            }
        }     
	}
    /// <summary>
    /// True when every checker has been destroyed, since Unity compares destroyed objects equal to
    /// null; an empty array also yields true.
    /// </summary>
    bool checker_delAll()
    {
        foreach(GameObject temp in checkers)
        {
            if(temp != null)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// These two checks read each checker directly, so every entry must still exist; an empty array
    /// yields true.
    /// </summary>
    bool checker_noChild()
    {
        foreach (GameObject temp in checkers)
        {
            if (temp.transform.childCount > 0)
            {
                return false;
            }
        }
        return true;
    }
    bool checker_noCol()
    {
        foreach (GameObject temp in checkers)
        {
            if (temp.collider2D.enabled)
            {
                return false;
            }
        }
        return true;
    }

    void OnMouseDown()
    {
        Debug.Log(this.gameObject.name + " on click");
        if (ActiveOnClick)
        {
            Debug.Log("Action on click");
            ActiveThing();
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if(!ActiveIfOnTarget)
        {
            return;
        }
        // onTarget latches after the first contact with target, so later entries of the same
        // collider do not fire again.
        if(!onTarget && other == target)
        {
            onTarget = true;
            ActiveThing();
        }
    }
    public void ActiveThing()
    {
        if (usedelay)
        {
            // Invoke runs doActive by name after delayTime seconds; each call schedules its own
            // run.
            Invoke("doActive", delayTime);
        }
        else
        {
            doActive();
        }
    }
    void doActive()
    {
        if (checker != null && !checker.activeSelf)
        {
            return;
        }
        if (SayOnAction && say != null)
        {
            say.Say();
        }
        // winEffect spawns only on the first run; a later run, such as a repeated click with
        // ActiveOnClick, still plays the sound and repeats the actions.
        if(!isDone)
        {
            if(winEffect != null)
            {
                Instantiate(winEffect, transform.position, Quaternion.identity);
            }
        }
        if(soundOnAction != null)
        {
            // The clip plays at the world origin, not at this object.
            AudioSource.PlayClipAtPoint(soundOnAction, Vector3.zero);
        }
        for (int i = 0; i < thing2controls.Length; i++)
        {
            switch (action2controls[i])
            {
                case ACTIVEMODE.ACTIVE:
                      // With isEnd set, the first ACTIVE entry finds TestConnect on the LoadAdsApp
                      // object. If it is Connected, the entry hides the banner, turns off the
                      // FullScreen banner on CamLanscape and shows menu1 and menu2. showEndOnce
                      // keeps this to one pass.
                      if (isEnd)
                        {
                            Debug.Log("aaa");
                            if (showEndOnce)
                            {
                                showEndOnce = false;
                                Connect = GameObject.Find("LoadAdsApp").GetComponent<TestConnect>();
                                if (Connect.Connected)
                                {
                                    MyAdsManager.HideBanner();
                                    GameObject.Find("CamLanscape").GetComponent<FullScreen>().EnableBanner = false;
                                    menu1.SetActive(true);
                                    menu2.SetActive(true);
                                 }
                            }
                        }
                    if (useFlyEffect)
                    {

                        // endPos is read before the move, so the object starts at
                        // endPos+invisionOffset and tweens to endPos+visionOffset in one second,
                        // after which iTween calls activeThing with it. At (0,0,0) with
                        // invisionOffset (0,-10,0) and zero visionOffset, it rises from (0,-10,0)
                        // back to (0,0,0). In fly mode, entries whose canFly is false are left
                        // untouched.
                        if (canFly[i])
                        {
                            Vector3 endPos = thing2controls[i].transform.position;
                            thing2controls[i].transform.position = endPos+invisionOffset;
                            thing2controls[i].SetActive(true);
                            iTween.MoveTo(thing2controls[i], iTween.Hash("position", endPos + visionOffset,
                            "time", 1, "looptype", iTween.LoopType.none, "oncomplete", "activeThing", "oncompletetarget", this.gameObject, "oncompleteparams", thing2controls[i]));
                        }
                    }
                    else
                    {
                        thing2controls[i].SetActive(true);
                    }
                    break;
                case ACTIVEMODE.DISACTIVE:
                    if (useFlyEffect)
                    {

                        // The object slides from its position by invisionOffset, and
                        // DisactiveThing hides it when the tween completes.
                        if (canFly[i])
                        {
                            Vector3 endPos = thing2controls[i].transform.position;

                            iTween.MoveTo(thing2controls[i], iTween.Hash("position", endPos + invisionOffset,
                            "time", 1, "oncomplete", "DisactiveThing", "oncompletetarget", this.gameObject, "oncompleteparams", thing2controls[i]));
                        }
                    }
                    else
                    {
                        thing2controls[i].SetActive(false);
                    }
                    break;
                case ACTIVEMODE.ACTIVECOLLIDER:
                    thing2controls[i].collider2D.enabled = true;
                    break;
                case ACTIVEMODE.DISACTIVECOLLIDER:
                    thing2controls[i].collider2D.enabled = false;
                    break;
                case ACTIVEMODE.ACTIVEDRAG:
                    thing2controls[i].GetComponent<Drag>().ReUpdate();
                    thing2controls[i].GetComponent<Drag>().enabled = true;
                    break;
                case ACTIVEMODE.DESTROY:
                    // In fly mode each DESTROY entry slides by invisionOffset, then DelThing
                    // destroys it on completion.
                    if (useFlyEffect)
                    {
                        Vector3 endPos = thing2controls[i].transform.position;
                        
                        iTween.MoveTo(thing2controls[i], iTween.Hash("position", endPos+invisionOffset,
                        "time", 1, "oncomplete", "DelThing", "oncompletetarget", this.gameObject, "oncompleteparams", thing2controls[i]));
                    }
                    else
                    {
                        Destroy(thing2controls[i]);
                    }
                    break;
            }
        }
        if (DelColOnAction)
        {
            // Removes this object's 2D collider, so clicks and trigger entries on it stop reaching
            // this script.
            Destroy(collider2D);
        }
        if (DestroyMeAfterActive)
        {
            if (useFlyEffect)
            {
                // The 1.5-second delay outlasts the one-second tweens, whose completion callbacks
                // are sent to this object.
                Destroy(gameObject, 1.5f);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        if (DelThisScriptOnDone)
        {
            // Destroy takes effect after the current frame, so the isDone assignment below still
            // runs.
            Destroy(this);
        }
        isDone = true;
    }
    /// <summary>
    /// iTween completion callback for ACTIVE slides: refreshes Drag if present, then makes sure the
    /// object is active.
    /// </summary>
    void activeThing(GameObject temp)
    {
        Debug.Log("AcTIVE" + temp.name);
        Drag temp2 = temp.GetComponent<Drag>();
        if (temp2 != null)
        {
            temp2.ReUpdate();
        }
        temp.SetActive(true);
    }
    void DisactiveThing(GameObject temp)
    {
        temp.SetActive(false);
    }
    void DelThing(GameObject temp)
    {
        Destroy(temp);
    }
    /// <summary>
    /// Fires the actions as this object goes away, except while the application is quitting.
    /// </summary>
    void OnDestroy()
    {
        if(!isShuttingDown && ActiveOnDestroy)
        {
            Debug.Log("FROM" + gameObject.name + "It Destroy,so u cant use delay,Remove delay mode or itween del"); 
            ActiveThing();
        }
    }

    void OnApplicationQuit()
    {
        isShuttingDown = true;
    }
}
