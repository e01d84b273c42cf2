using UnityEngine;


/**
 * code này khi gán vào hòn đá sẽ giúp mình kéo hòn đá di chuyển được
 **/
public class Drag : MonoBehaviour {
    public float speedMoveBack = 10;

    public bool onGoal;//biến xác định xem thing đó có trúng target chưa, nếu trúng thì khỏi phải mover back

    public bool colJustInDrop;

    //đọan code để đổi sdprite đang có khi mà người chơi click vào
    public bool changeSpriteOnDrag = false;
    public Sprite newSprite;

    public bool changeSorterOnDrag = true;
    public int newSorting = 0;
    public string newSortLayer = "Drag";

    public bool changeSortOfchild = true;
    string mySortLayer = string.Empty;

    //ẩn hiện thứ của đứa con    
    public bool HideChildOnMove = false;
    public bool ShowChildOnMove = false;


    public GameObject myHint;

    public bool showHintIfColliderActive = false;

    //kiểm tra có dùng khoảng cách hay ko?
    public bool useRange = false;
    public float maxY;
    public float minY;
    public float maxX;
    public float minX;


    private Vector3 screenPoint;//khoảng cách tư camera đến game object
    private Vector3 offset;

    private Vector3 thingStartPosition;//vị trí ban đầu của game object
    bool onMove = false;
    bool onTouch = false;

    int tempSortLayer;

    private Sprite startSprite;
    private SpriteRenderer sr;

    int mySort;
	// Use this for initialization
	void Awake () {
        // The home position is kept in local space, and all return and "at start" checks compare
        // localPosition. Dragging writes world position, so moving the parent also moves the home.
        thingStartPosition = transform.localPosition;//lưu lại vị trí ban đầu, có thể dùng vị trí world
        sr = GetComponent<SpriteRenderer>();

        if (changeSpriteOnDrag)
        {
            startSprite = sr.sprite;
        }

        if (changeSorterOnDrag)
        {
            if (sr != null)
            {
                mySortLayer = sr.sortingLayerName;
                mySort = sr.sortingOrder;
            }
            else
            {
                // With no SpriteRenderer on this object, the first child must carry one, or these
                // reads fail.
                if (transform.childCount > 0)
                {
                    mySortLayer = transform.GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName;
                    mySort = transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder;
                }
            }

        }
	}

    public void setStartPoint(Vector3 x)
    {
        thingStartPosition = x;
    }

    public bool checkThingInAction()
    {
        // True once the object is more than 2 local units from home.
        if (Vector3.Distance(transform.localPosition, thingStartPosition) > 2)
        {
            return true;
        }
        return false;
    }

    bool checkDestroy()
    {
        // MoveTowards can overshoot by less than one step, so the return ends with a 0.2-unit
        // snap. At speed 10 and 60 fps a step is about 0.17 units.
        if (Vector3.Distance(transform.localPosition, thingStartPosition) < 0.2f)
        {
            return true;
        }
        return false;
    }

    void Update()
    {
        //code này để làm item biết là mình phần đầu được kích hoạt
        if (showHintIfColliderActive && this.GetComponent<Collider2D>().enabled)
        {
            myHint.SetActive(true);
            showHintIfColliderActive = false;
        }

        if (changeSpriteOnDrag)
        {
            // Unity's Vector3 == is approximate, so tiny float drift still counts as being at
            // home.
            if (transform.localPosition == thingStartPosition)
            {
                if (sr.sprite != startSprite)
                {
                    sr.sprite = startSprite;
                }
            }

            if (transform.localPosition != thingStartPosition)
            {
                if (sr.sprite != newSprite)
                {
                    sr.sprite = newSprite;
                }
            }

            

        }
        //chậm rãi trở về vị trí ban đầu
        if (onMove)
        {
            // Once on a goal, the object stays where it was dropped. The arrival check below still
            // runs every frame.
            if (onGoal==false)
            {
                //Vector3.MoveToward(di chuyển tới điểm mình muốn, điểm đến, tốc độ di chuyển)
                //speedMoveBack*Time.deltaTime giúp thằng di chuyển được chậm lại
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, thingStartPosition, speedMoveBack * Time.deltaTime);
            }

            // Arrival at home undoes everything the drag changed: position, hint, sprite, sorting,
            // hidden child renderers and the collider. Then the return ends.
            if (checkDestroy())
            {
                transform.localPosition = thingStartPosition;
                if (myHint != null) myHint.SetActive(true);

                if (changeSpriteOnDrag)
                {
                    GetComponent<SpriteRenderer>().sprite = startSprite;
                }

                if (changeSorterOnDrag)
                {
                    if (sr != null)
                    {
                        sr.sortingLayerName = mySortLayer;
                        sr.sortingOrder = mySort;
                    }

                    if (changeSortOfchild)
                    {
                        foreach (Transform child in transform)
                        {
                            if (child.GetComponent<SpriteRenderer>() != null)
                            {
                                child.GetComponent<SpriteRenderer>().sortingLayerName = mySortLayer;
                                child.GetComponent<SpriteRenderer>().sortingOrder = mySort;
                            }
                        }
                    }

                }
                

                if(HideChildOnMove)
                {
                    foreach (Transform child in transform)
                    {
                        if (child.GetComponent<SpriteRenderer>()!=null)
                        {
                            child.GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }
                }


                // The collider was switched off at release, so the object cannot be grabbed again
                // until it is back home.
                if(GetComponent<Collider2D>()!=null)
                {
                    GetComponent<Collider2D>().enabled = true;
                }
                onMove = false;
            }
        }

    }

    /// <summary>
    /// This only jumps home and clears the flags. Sprite, sorting and collider keep whatever state
    /// they had.
    /// </summary>
    public void SelfD()
    {
        onMove=false;
        onGoal = false;
        transform.localPosition = thingStartPosition;
    }

    //nếu mà mình click chuột vào nó, thì mình sẽ lưu lại điểm chuột
    void OnMouseDown()
    {
        if (this.enabled == false)
        {
            return ;
        }
        onTouch = true;
        onMove = false;
        //camera.main.ScreenToWorldPoint(screenPoint là tọa độ world của object khi nó nằm trong screen camera)
        //chỉ là chỉ số, làm z là 0 
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,screenPoint.z));


        

        //sprite thay đổi
        if (changeSpriteOnDrag)
        {
            GetComponent<SpriteRenderer>().sprite = newSprite;
        }

        //sorting thay đổi
        if (changeSorterOnDrag)
        {
            if (sr != null)
            {
                sr.sortingLayerName = newSortLayer;
                sr.sortingOrder = newSorting;
            }

            if (changeSortOfchild)
            {
                foreach (Transform child in transform)
                {
                    if (child.GetComponent<SpriteRenderer>() != null)
                    {
                        child.GetComponent<SpriteRenderer>().sortingLayerName = newSortLayer;
                        child.GetComponent<SpriteRenderer>().sortingOrder = newSorting;
                    }
                }
            }
        }

        if(HideChildOnMove)
        {
            foreach (Transform child in transform)
            {
                if (child.GetComponent<SpriteRenderer>() != null)
                {
                    child.GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }

        if(ShowChildOnMove)
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(true);
            }
        }

        // With colJustInDrop, the collider stays off while dragging, so triggers can only fire at
        // the drop point.
        if(colJustInDrop)
        {
            GetComponent<Collider2D>().enabled = false;
        }

    }

    void OnMouseDrag()
    {
        if (this.enabled == false)
        {
            return;
        }
		// Drags are ignored while the game is paused.
		if (Time.timeScale == 0) {
			return;
		}
        onTouch = true;
        if (onGoal == false)
        {
            onMove = false;
            //nếu mine đang kéo chuột thì di chuyển thằng con của mình theo vị trí chuột, vị trí offset thì giữ nguyên, vì mỗi thằng nó là khác nhau
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            // Dragged objects are always flattened onto the z = 0 world plane.
            curPosition.z = 0;

            if (useRange)
            {
                // The clamp is in world coordinates and needs min <= max on each axis.
                curPosition.x = Mathf.Clamp(curPosition.x, minX, maxX);
                curPosition.y = Mathf.Clamp(curPosition.y, minY, maxY);
            }


            transform.position = curPosition;

            


        }
        else
        {
            // An object already on its goal cannot be dragged.
            onMove = false;
        }

        if (myHint != null)
        {
            if (myHint.activeSelf)
            {
                myHint.SetActive(false);
            }
        }
    }

    void OnMouseUp()
    {
        if (this.enabled == false)
        {
            return;
        }

        // Turning the collider off here blocks a new grab while the object returns home. Update
        // turns it back on at arrival.
        if (GetComponent<Collider2D>() != null)
        {
            GetComponent<Collider2D>().enabled = false;
        }

        if(ShowChildOnMove)
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(false);
            }
        }

        if(colJustInDrop)
        {
            // The collider is on for 0.1 s so drop-point triggers can register. After that,
            // EndWait turns it off and starts the return.
            Invoke("EndWait", 0.1f);
            if (GetComponent<Collider2D>() != null)
            {
                GetComponent<Collider2D>().enabled = true;
            }
        }
        else
        {
            onTouch = false;
            onMove = true;
        }
    }

    void EndWait()
    {
        if(GetComponent<Collider2D>()!=null)
        {
            GetComponent<Collider2D>().enabled = false;
        }
        onTouch = false;
        onMove = true;
    }

    public bool isOnTouch()
    {
        return onTouch;
    }

    /// <summary>
    /// Unity also calls a method named Reset in the editor when the component is added or reset.
    /// </summary>
    public void Reset()
    {
        
        
        transform.localPosition = thingStartPosition;
        onGoal = false;
        onTouch = false;
        onMove = false;
        if (myHint != null) myHint.SetActive(true);
          
    }

    /// <summary>
    /// Adopts the current spot as the new home. CheckNPlay names this as the completion callback of
    /// its move.
    /// </summary>
    public void ReUpdate()
    {
        thingStartPosition = transform.localPosition;
        onGoal = false;
        onTouch = false;
        onMove = false;
        if (myHint != null) myHint.SetActive(true);
    }

    public Vector3 getStartPos()
    {
        return thingStartPosition;
    }

    public void DisableMe()
    {
        // OnMouseUp returns early on a disabled component, so the release logic must run before
        // enabled is cleared.
        GetComponent<Collider2D>().enabled = false;
        OnMouseUp();
        enabled = false;
       
    }

    public void EnableMe()
    {
        GetComponent<Collider2D>().enabled = true;
        
    }

    void OnDisable()
    {
        // Disabling sends the object straight home and hides its hint.
        transform.localPosition = thingStartPosition;
        if (myHint != null) myHint.SetActive(false);
        OnMouseUp();
    }

    void OnDestroy()
    {
        if(myHint!=null)
        {
            // The hint is owned by this object and is destroyed with it.
            Destroy(myHint);
        }
    }
    // trừng vị trí ban đầu
    public bool isInStart()
    {
        // This is a strict home check, unlike the 2-unit threshold of checkThingInAction.
        if (transform.localPosition != thingStartPosition) return false;
        return true;
    }
}
