/*
 * Pages through a row of child groups by horizontal dragging and presses buttons inside the
 * visible group. Awake sorts the children left to right into groups, plus optional indicator dots
 * under DotGroup, and starts on the leftmost. Update follows a press that began on this object's
 * 2D collider. A drag of more than 10 pixels slides one group out and its neighbour in with
 * iTween. A still hold of over 15 frames, or a short tap, presses whichever button of the current
 * group lies under the pointer. A press moves ButtonEffect onto the button, plays the click sound
 * and sends onMouseDown to it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
public class SwipeGroupMenu : MonoBehaviour
{
    Vector3 touchPositionStart;
    Vector3 touchPositionUpdate;
    Vector3 curScreenPoint;
    bool onTouch;
    List<GameObject> groups;
    List<GameObject> dots;
    public bool AutoSelectFirst = true;
    List<GameObject> buttons;
    GameObject currentGroup;
    int currentID;
    Vector3 offset;
    GameObject MinButton;
    GameObject MaxButton;

    int touchTime;
    int holdTime;

    public iTween.EaseType easetype;
    public GameObject ButtonEffect;
    public AudioClip onButtonCickSound;

    public GameObject DotGroup;


    void Awake()
    {
        groups = new List<GameObject>();
        float MinValue = 0;
        float MaxValue = 0;
        int i = 0;
        foreach (Transform child in transform)
        {
            groups.Add(child.gameObject);
        }
        // Paging order follows world x, not hierarchy order; index 0 is the leftmost group.
        groups = groups.OrderBy(p => p.transform.position.x).ToList();
        if (DotGroup != null)
        {
            dots = new List<GameObject>();
            foreach (Transform child in DotGroup.transform)
            {
                dots.Add(child.gameObject);
            }
            dots = dots.OrderBy(p => p.transform.position.x).ToList();
        }
        currentID = 0;
        // Requires at least one child group.
        currentGroup = groups[currentID];
        if (DotGroup!= null)ChangeDOT(currentID);
    }
    /// <summary>
    /// Dims and shrinks every dot, then highlights the one at ID; dots needs at least ID + 1
    /// entries.
    /// </summary>
    void ChangeDOT(int ID)
    {
        foreach(GameObject dot in dots)
        {
            DelDOT(dot);
        }
        MakeDOT(dots[ID]);
    }
    void MakeDOT(GameObject DOT)
    {
        DOT.GetComponent<SpriteRenderer>().color = Color.white;
        DOT.transform.localScale = Vector3.one;
    }
    void DelDOT(GameObject DOT)
    {
        DOT.GetComponent<SpriteRenderer>().color = Color.gray;
        DOT.transform.localScale = new Vector3(0.7f,0.7f,1f);
    }
    // Use this for initialization
    void Start()
    {
        // Presses the leftmost button of the first group as if it were tapped; that group needs at
        // least one child.
        if (AutoSelectFirst == true)
        {
            doButtonDownAt(0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A press counts only when it starts over this object's own collider; after that, drag and
        // release are followed anywhere on screen.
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
    /// <summary>
    /// Casts a zero-length 2D ray at the pointer's world position and reports whether any hit
    /// collider belongs to a; other colliders overlapping it do not block the match.
    /// </summary>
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
        // Clearing isDoneAction lets each new press page the menu once.
        isDoneAction = false;
    }

    void doMouseDrag()
    {
        if (this.enabled == false) return;
        touchTime++;
        curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        float ds = Vector3.Distance(curScreenPoint, touchPositionStart);

        directDrag = curScreenPoint - touchPositionStart;

        // Once per press, a horizontal move over 10 screen pixels pages the menu: a right drag
        // shows the previous group and a left drag the next. The reference point then moves here,
        // so the tap and hold checks measure from it.
        if (isDoneAction == false && Mathf.Abs(directDrag.x) > 10f)
        {
            Debug.Log("SWIPE");
            if (currentGroup != null)ResetButton();
            isDoneAction = true;
            if (directDrag.x > 0)
            {
                SwipeMenuR();
            }
            if (directDrag.x < 0)
            {
                SwipeMenuL();
            }
            if (AutoSelectFirst == true)
            {
                doButtonDownAt(0);
            }
            touchPositionStart = curScreenPoint;
        }
        // Frames with the pointer within 5 pixels of the reference point are counted; more than 15
        // in a row press the button under the pointer and end the touch as if released.
        if (ds < 5)
        {
            holdTime++;
        }
        else
        {
            holdTime = 0;
        }
        if (holdTime > 15)
        {
            doButtonDown();
            onTouch = false;

            doMouseUp();
            holdTime = 0;
        }
    }
    /// <summary>
    /// Does nothing on the last group; otherwise tweens the current group to x = -5 and the next
    /// one to x = 0, both over 0.5 s.
    /// </summary>
    void SwipeMenuL()
    {
        if (currentID > groups.Count - 2) { return; }
        iTween.MoveTo(currentGroup, iTween.Hash("x", -5, "time", 0.5f, "easetype", easetype));
        currentID++;
        currentGroup = groups[currentID];
        if (DotGroup != null) ChangeDOT(currentID);
        iTween.MoveTo(currentGroup, iTween.Hash("x", 0, "time", 0.5f, "easetype", easetype));
    }

    /// <summary>
    /// Mirror of SwipeMenuL: does nothing on the first group, sends the current one to x = 5 and
    /// brings the previous one to x = 0.
    /// </summary>
    void SwipeMenuR()
    {
        if (currentID < 1) { return; }
        iTween.MoveTo(currentGroup, iTween.Hash("x",  5, "time", 0.5f, "easetype", easetype));
        currentID--;
        currentGroup = groups[currentID];
        if (DotGroup != null) ChangeDOT(currentID);
        iTween.MoveTo(currentGroup, iTween.Hash("x", 0,"time", 0.5f, "easetype", easetype));
    }

    void doMouseUp()
    {
        if (this.enabled == false) return;
        isDoneAction = false;
        // A tap is fewer than 10 drag frames and less than 1 pixel from the reference point.
        if (touchTime < 10 && Vector3.Distance(touchPositionStart, curScreenPoint) < 1)
        {
            doButtonDown();
        }
        touchTime = 0;
    }

    /// <summary>
    /// Rebuilds the button list from the current group's children each time and presses the first
    /// one under the pointer in hierarchy order; break limits it to one press.
    /// </summary>
    void doButtonDown()
    {
        buttons = new List<GameObject>();
        foreach (Transform child in currentGroup.transform)
        {
            buttons.Add(child.gameObject);
        }
        foreach (GameObject button in buttons)
        {

            if (checkTouch(button) == true)
            {
                ResetButton();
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
    /// Presses by position instead of by pointer: the children are sorted by world x, so ID 0 is
    /// the leftmost button; an ID out of range throws.
    /// </summary>
    void doButtonDownAt(int ID)
    {
        buttons = new List<GameObject>();
        foreach (Transform child in currentGroup.transform)
        {
            buttons.Add(child.gameObject);
        }
        buttons = buttons.OrderBy(p => p.transform.position.x).ToList();
        GameObject button = buttons[ID];
        ResetButton();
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
    }
    void ResetButton()
    {
        if (buttons != null)
        {
            foreach (GameObject child in buttons)
            {
            }
        }
    }
    /// <summary>
    /// directDrag holds the latest pointer offset from the reference point in screen pixels.
    /// </summary>
    Vector3 directDrag;
    bool isDoneAction;
}
