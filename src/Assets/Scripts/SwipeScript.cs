/*
 * Base class for touch swipe gestures: subclasses override the four OnSwipe methods. Each frame
 * the object eases toward NewPotision, so subclasses can set it to move smoothly. A touch that
 * ends less than 0.5 s after it began and more than 50 screen pixels away counts as a swipe. Only
 * the dominant axis is reported, so a diagonal swipe fires one callback.
 */
using UnityEngine;

public class SwipeScript : MonoBehaviour
{

    float fingerStartTime  = 0.0f;
    Vector2 fingerStartPos = Vector2.zero;

    /// <summary>
    /// These fields are shared by all touches, so a newer finger overwrites the start time and
    /// position, and a cancel on any finger voids the pending gesture.
    /// </summary>
    bool isSwipe           = false;
    float minSwipeDist     = 50.0f;
    float maxSwipeTime     = 0.5f;

    protected Vector3 NewPotision;
    // Use this for initialization
    void Start()
    {
        NewPotision = transform.position;
    
    }

    // Update is called once per frame
    void Update()
    {
        // Covers 10·deltaTime of the remaining distance each frame, about 17% at 60 fps; Lerp
        // clamps t to 1, so at deltaTime of 0.1 or more it lands exactly.
        transform.position = Vector3.Lerp(transform.position,NewPotision,10*Time.deltaTime);

        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        /* this is a new touch */
                        isSwipe = true;
                        fingerStartTime = Time.time;
                        fingerStartPos  = touch.position;
                        break;

                    case TouchPhase.Canceled:
                        /* The touch is being canceled */
                        isSwipe = false;
                        break;

                    case TouchPhase.Ended:

                        float gestureTime = Time.time - fingerStartTime;
                        float gestureDist = (touch.position - fingerStartPos).magnitude;

                        // Time and distance are measured from the Began phase; for example, a 0.3
                        // s touch moving 80 pixels qualifies, but a 0.6 s one does not.
                        if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
                        {
						
                            Vector2 direction = touch.position - fingerStartPos;
                            Vector2 swipeType = Vector2.zero;

                            //Horizontal swipe
                            if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                            {
                                swipeType = Vector2.right * Mathf.Sign(direction.x);
                            }
                            //Vertical swipe
                            else
                            {
                                swipeType = Vector2.up * Mathf.Sign(direction.y);
                            }

                            //Swipe left or right?
                            if (swipeType.x != 0.0f)
                            {
                                if (swipeType.x > 0.0f)
                                {
                                    //SWIPE RIGHT
                                    OnSwipeRight();
								
                                }
                                else
                                {
                                    //SWIPE LEFT
                                    OnSwipeLeft();
								
                                }
                            }

                            //Swipe up or down?
                            if (swipeType.y != 0.0f)
                            {
                                if (swipeType.y > 0.0f)
                                {
                                    //SWIPE UP
                                    OnSwipeUp();
                                }
                                else
                                {
                                    //SWIPE DOWN
                                    OnSwipeDown();
                                }
                            }
                        }

                        break;
                }
            }
        }
    }
    public virtual void OnSwipeRight()
    {

    }

    public virtual void OnSwipeLeft()
    {

    }

    public virtual void OnSwipeUp()
    {

    }

    public virtual void OnSwipeDown()
    {

    }


}
