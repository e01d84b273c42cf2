/*
 * Makes a strip of buttons draggable along its enabled axes and turns taps or still holds into
 * button presses. Ngang lets it move in x and Doc lets it move in y. A press that starts on this
 * object's collider records an offset, so the strip follows the pointer without jumping. On
 * release, a position past the L/R or D/U limits is tweened back to that limit over one second. A
 * tap, a hold of over 15 still frames, or a drag of more than 20 pixels across the movement axis
 * presses the child under the pointer, which is scaled to 1.2 and sent onMouseDown.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class SwipeMenu : MonoBehaviour
{
    public bool Ngang;
    public bool Doc;
    Vector3 touchPositionStart;
    Vector3 touchPositionUpdate;
    Vector3 curScreenPoint;
    bool onTouch;
    List<GameObject> buttons;
    Vector3 offset;
    GameObject MinButton;
    GameObject MaxButton;

    int touchTime;
    int holdTime;
    public float L;
    public float R;
    public float U;
    public float D;

    public iTween.EaseType easetype;
    public GameObject ButtonEffect;
    public AudioClip onButtonCickSound;
    /// <summary>
    /// Collects the children as buttons and tracks the extremes by world x; the first child only
    /// seeds the values, so MinButton and MaxButton stay null unless a later child lies strictly
    /// further out.
    /// </summary>
    void Awake()
    {
        buttons = new List<GameObject>();
        float MinValue = 0;
        float MaxValue = 0;
        int i = 0;
        foreach (Transform child in transform)
        {
            buttons.Add(child.gameObject);
            float value = child.transform.position.x;
            if (i == 0)
            {
                MinValue = value;
                MaxValue = value;
            }
            if (value < MinValue)
            {
                MinValue = value;
                MinButton = child.gameObject;
            }
            if (value > MaxValue)
            {
                MaxValue = value;
                MaxButton = child.gameObject;
            }
            i++;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A press counts only when it starts over this object's collider; after that, drag and
        // release are followed anywhere.
        if (Input.GetMouseButtonDown(0) && checkTouch(gameObject))
        {
            onTouch = true;
            doMouseDown();
        }

        if (onTouch == true)
        {
            if (Input.GetMouseButton(0))
            {
                doMouseDrag();
            }
            if (Input.GetMouseButtonUp(0))
            {
                onTouch = false;
                doMouseUp();
            }
        }
        else
        {
           
        }

    }
    bool checkTouch(GameObject a)
    {
        Vector3 mousePos2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        RaycastHit2D[] hits = Physics2D.RaycastAll(mousePos2D, Vector2.zero);
        foreach (RaycastHit2D hit in hits)
        {
            if (hit.collider != null && hit.collider.gameObject.Equals(a) == true)
            {
                return true;
            }
        }
        return false;
    }

    void doMouseDown()
    {
        touchPositionStart = Input.mousePosition;
        touchPositionStart.z = 0;
        // Offset between the object and the pointer's world point; adding it back while dragging
        // keeps the grab point under the finger.
        offset = gameObject.transform.position -Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
    }

    void doMouseDrag()
    {
        if (this.enabled == false) return;
        touchTime++;
        curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        float ds = Vector3.Distance(curScreenPoint, touchPositionStart);
        directDrag = curScreenPoint - touchPositionStart;
        Debug.Log("DRAG DIRECT:" + (curScreenPoint - touchPositionStart));
        // A drag of more than 20 pixels across the movement axis (vertical when Ngang is set,
        // horizontal when Doc is set) is taken as a press rather than a scroll.
        if (Ngang==true && Mathf.Abs(directDrag.y) > 20f)
        {
            takeAction = true;
        }
        if (Doc == true && Mathf.Abs(directDrag.x) > 20f)
        {
            takeAction = true;
        }

        // Frames with the pointer within 5 pixels of the start are counted; the count resets on
        // larger moves.
        if (ds < 5)
        {
            holdTime++;
        }
        else
        {
            holdTime = 0;
        }
        if (holdTime > 15 || takeAction == true)
        {
            doButtonDown();
            onTouch = false;

            doMouseUp();
            holdTime = 0;
        }
        else
        {
            // Otherwise the strip follows the pointer; axes that are not enabled keep their value,
            // so with only Ngang set it slides in x alone.
            Vector3 newPos = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            if (Ngang == false)
            {
                newPos.x = gameObject.transform.position.x;
            }
            if (Doc == false)
            {
                newPos.y = gameObject.transform.position.y;
            }
            gameObject.transform.position = newPos;
        }
    }

    void doMouseUp()
    {
        if (this.enabled == false) return;
        if (takeAction == true)
        {
            takeAction = false;
        }
        Debug.Log("TOUCH TIME:" + touchTime);
        // A tap is fewer than 10 drag frames and less than 1 pixel of movement from the start.
        if (touchTime < 10 && Vector3.Distance(touchPositionStart, curScreenPoint) < 1)
        {
            doButtonDown();
        }

        // Limits are enforced only after release, so the strip may pass them while dragging. For
        // example, with L = -3, a release at x = -4 eases back to -3.
        if (Ngang == true)
        {
            if (gameObject.transform.position.x < L)
            {
                iTween.MoveTo(gameObject, iTween.Hash("easetype", easetype, "time", 1, "position", new Vector3(L, gameObject.transform.position.y, gameObject.transform.position.z)));
            }
            if (gameObject.transform.position.x > R)
            {
                iTween.MoveTo(gameObject, iTween.Hash("easetype", easetype, "time", 1, "position", new Vector3(R, gameObject.transform.position.y, gameObject.transform.position.z)));
            }
        }
        if (Doc == true)
        {
            if (gameObject.transform.position.y < D)
            {
                iTween.MoveTo(gameObject, iTween.Hash("easetype", easetype, "time", 1, "position", new Vector3(gameObject.transform.position.x, D, gameObject.transform.position.z)));
            }
            if (gameObject.transform.position.y > U)
            {
                iTween.MoveTo(gameObject, iTween.Hash("easetype", easetype, "time", 1, "position", new Vector3(gameObject.transform.position.x, U, gameObject.transform.position.z)));
            }
        }
        touchTime = 0;
    }

    /// <summary>
    /// Presses the first child in hierarchy order that lies under the pointer; break limits it to
    /// one press.
    /// </summary>
    void doButtonDown()
    {
        foreach (GameObject button in buttons)
        {

            if (checkTouch(button) == true)
            {
                ResetButton();
                button.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
                if (ButtonEffect != null)
                {
                    ButtonEffect.transform.parent = button.transform;
                    ButtonEffect.transform.position = button.transform.position;
                    ButtonEffect.transform.localScale = Vector3.one;
                }
                Debug.Log("PRESS:" + button.gameObject.name);
                if (onButtonCickSound != null)
                {
                    AudioSource.PlayClipAtPoint(onButtonCickSound, Vector3.zero);
                }
                button.SendMessage("onMouseDown", SendMessageOptions.DontRequireReceiver);
                break;
            }
        }
    }
    /// <summary>
    /// Restores every child to unit scale, so only the latest pressed button stays enlarged.
    /// </summary>
    void ResetButton()
    {
        foreach (Transform child in transform)
        {
            child.localScale = Vector3.one;
        }
    }
    Vector3 directDrag;
    bool takeAction;
}
