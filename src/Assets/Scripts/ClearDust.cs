/*
 * Finishes a dust-cleaning target on top of CanEraseable. When the base class reports a finished
 * clear or fill, EndStep notifies the checker's counter. It can then wait for an add-in counter,
 * and after that plays the win effect and sound, slides the checker away and destroys it in onEnd.
 * isDone lets the ending run only once.
 */
using UnityEngine;

public class ClearDust : CanEraseable
{
    public GameObject checker;
    public GameObject winEffect;
    public AudioClip WinSound;
    public bool DelCheckerWhenEnd;
    public bool DelMeWhenEnd;
    private bool isDone;
	
    /// <summary>
    /// activeSelf reads only the checker's own active flag, not its parents'.
    /// </summary>
    public override bool Check_bool()
    {
        if (checker.activeSelf)
        {
            return true;
        }
        return false;
    }

    public override void Before_Drawn()
    {
        if (canClear)
        {
            setCanClear(true);
        }
        if (canFill)
        {
            setCanFill(true);
        }
    }

    public override void Finish_Fill()
    {
        Debug.Log("Finish Fill");
        if (canFill)
        {
            EndStep();
        }
    }

    public override void Finish_Clear()
    {
        Debug.Log("Finish Clear" + gameObject.name);
        if (canClear)
        {
            EndStep();
        }
    }

    /// <summary>
    /// The checker's OnShow counter is advanced on every call, even one that ClearnDustAddIn then
    /// holds back with canDel.
    /// </summary>
    void EndStep()
    {
        if (isDone)
        {
            return;
        }
        checkClearnDoneNNext temp = checker.GetComponent<checkClearnDoneNNext>();
        if(temp !=null)
        {
            temp.OnShow();
        }
        ClearnDustAddIn temp2 = checker.GetComponent<ClearnDustAddIn>();
        if(temp2 !=null)
        {
            if(!temp2.canDel())
            {
                return;
            }
        }
        // isDone is set only after the add-in agrees, so a held-back call leaves later finish
        // events able to complete the step.
        isDone = true;
        if (winEffect != null)
        {
            Instantiate(winEffect, transform.position, Quaternion.identity);
        }
        if (DelCheckerWhenEnd)
        {
            if (WinSound != null)
            {
                AudioSource.PlayClipAtPoint(WinSound, transform.position);
            }
            // Moves the checker to world x = -5 over 1 s after a 1 s delay, then calls onEnd on
            // this object.
            iTween.MoveTo(checker, iTween.Hash("position", Vector3.left * 5f,
                "time", 1,
                "oncomplete", "onEnd",
                "oncompletetarget", gameObject,
                 "delay", 1));
        }
        if (DelMeWhenEnd)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Always removes the checker; in clear mode it also hides this object and removes just this
    /// component.
    /// </summary>
    void onEnd()
    {
        Destroy(checker.gameObject);
        if (canClear)
        {
            gameObject.SetActive(false);
            Destroy(this);
        }
    }

    public bool checkDone()
    {
        return isDone;
    }

    void OnDestroy()
    {
        Debug.Log("Im DIE");
    }
}
