/*
 * Lands a dragged item on its target collider and applies the chosen finishing changes. The first
 * trigger contact with target, while this component is enabled and not yet done, removes the Drag
 * component, works out a landing point, parents the item to the target and starts iTween moves.
 * When the final move ends, iTween calls OnTargetAction for the remaining changes. isDone, exposed
 * by checkDone, turns every later contact into a no-op, and a SoundSay found at Start is told to
 * speak on landing.
 */
using UnityEngine;

public class DragItemToTarget : MonoBehaviour {

    public Collider2D target;


    public AudioClip soundPlay;
    public GameObject winffect;
    public float DelayTimeSoundPlay;

    // 1.đổi scale to trục
    public bool scaleOnTarget;
    public Vector3 onTargetScale = Vector3.one;

    // 2.có dùng hiệu ứng item chạy khi drop on target hay ko?
    public bool useMoveEffect = true;
    public bool useScaleEffect = true;

    //3.dùng random position trên target khi drop
    public bool useRange = true;
    public bool useRangeByTargetSize = true;
    public Vector3 onTargetRangeByManual = Vector3.zero;
    public Vector3 onTargetRangeByTargetSize = new Vector3(0.25f, 0, 0);

    //4.dùng offset position trên target khi drop
    public bool useOffset = true;
    public bool useOffsetByTargetSize = true;
    public Vector3 onTargetOffsetByManual = Vector3.zero;
    public Vector3 onTargetOffsetByTargetSize = Vector3.zero;

    // 5.change rotation
    public bool useNewRotation;
    public Vector3 newRotation = Vector3.zero;

    // 6. bind to  a new position when move to target
    public bool useEndMovoNewPos;
    public Transform EndMoveNewPos;

    /// 7.chĩnh về như ban đầu
    public bool backToStart;

    Vector3 startPoint;
    Vector3 pos2Back;

    Vector3 onTargetPos;
    Transform targetTransform;

    Drag drag;

    bool isDone;

    SoundSay say;

    // 8.có đổi sprite hay ko?
   public enum SPRITECHANGEMODE  {changeOnTriggerEnter, changeOnDoneMove};

    public SPRITECHANGEMODE SpriteChangeMode = SPRITECHANGEMODE.changeOnDoneMove;
    public bool useNewSprite;
    public Sprite newSprite;


	//9.change paraent
	public bool haveNewParent;
	public Transform newParent;

	//10 doi layer sorting name
	public bool useNewSortingName;
	public string newSortingName = string.Empty;

	//11.doi sorting
	public bool useNewSorting;
	public int newSorting = 0;

    // 12: destroy vật thể sau khi hòn đá vào đích
    public bool DestroyOnDone;

    // 13: tắt collider của vật thể sau khi vào target
	public bool DelColliderOnTarget;

	//14: del target
	public bool DelTarget;

	// 15: active vật thể khác khi kéo vật thể vào target
	public bool ActiveOtherOnTarget;
	public GameObject thing2Active;



    // Use this for initialization
	void Start () {
        drag = GetComponent<Drag>();
        startPoint = transform.localPosition;
        say =  FindObjectOfType(typeof(SoundSay)) as SoundSay;
        // World position at Start, used as the landing point when backToStart is set.
        pos2Back = transform.position;
	}
	
    void OnTriggerEnter2D (Collider2D other)
    {
        if (this.enabled == false)
        {
            return;
        }

        if (isDone) return;


        if (other.Equals(target))
        {
            if(say!=null)
            {
                say.Say();
            }
            if (DelColliderOnTarget)
            {
                GetComponent<Collider2D>().enabled = false;
            }
            
      
            // Removing Drag ends dragging for good, and Drag destroys its own hint object as it
            // goes.
            if (drag != null)
            {
                Destroy(drag);
            }
            
           //tren doi tuwong nam vao
            Vector3 c = other.collider2D.bounds.center;
            float w = other.collider2D.bounds.size.x;
            float h = other.collider2D.bounds.size.y;
            float z = other.collider2D.bounds.size.z;

            //random pos
            Vector3 randomPos = Vector3.zero;
            if (useRange)
            {
                if (useRangeByTargetSize)
                {
                    // For a target 4 units wide and the default range x of 0.25, x falls between
                    // -1 and 1; the default y and z factors of 0 leave those axes at 0.
                    randomPos.x = Random.Range(-w * onTargetRangeByTargetSize.x, w * onTargetRangeByTargetSize.x);
                    randomPos.y = Random.Range(-h * onTargetRangeByTargetSize.y, h * onTargetRangeByTargetSize.y);
                    randomPos.z = Random.Range(-z * onTargetRangeByTargetSize.z, z * onTargetRangeByTargetSize.z);
                }
                else
                {
                    randomPos.x = Random.Range(-onTargetRangeByManual.x, onTargetRangeByManual.x);
                    randomPos.y = Random.Range(-onTargetRangeByManual.y, onTargetRangeByManual.y);
                    randomPos.z = Random.Range(-onTargetRangeByManual.z, onTargetRangeByManual.z);
                }

                

            }
            

            //offset pos;
            Vector3 offSetPos = Vector3.zero;

            if (useOffset)
            {
                if (useOffsetByTargetSize)
                {
                    // Here the offset scales with the target size, so a y factor of 0.5 on a
                    // target 2 units tall lifts the point by 1.
                    offSetPos.x = w * onTargetOffsetByTargetSize.x;
                    offSetPos.y = h * onTargetOffsetByTargetSize.y;
                    offSetPos.z = z * onTargetOffsetByTargetSize.z;
                }
                else
                {
                    offSetPos.x = onTargetOffsetByManual.x;
                    offSetPos.y = onTargetOffsetByManual.y;
                    offSetPos.z = onTargetOffsetByManual.z;
                }
            }
            
            //onTarget
            if(!useEndMovoNewPos)
            {
                onTargetPos = (c + randomPos) + offSetPos;
            }
            else
            {
                // EndMoveNewPos replaces the computed point, and backToStart below overrides both.
                onTargetPos = EndMoveNewPos.position;
            }

            if(backToStart)
            {
                onTargetPos = pos2Back;
            }
            
            

            //xử lý hiệu ứng move
            if(useMoveEffect)
            {
                // The int overload of Random.Range gives 1080 to 1109 degrees, about three full
                // turns, spun over two seconds.
                iTween.RotateTo(gameObject, new Vector3(0, 0, Random.Range(360 * 3, 360 * 3 + 30)), 2);
                // Hops two units above the target in the first second; the second tween waits one
                // second, then carries the item to the landing point and calls OnTargetAction.
                iTween.MoveTo(gameObject, iTween.Hash("position", other.transform.position + (Vector3.up * 2), "time", 1));
                iTween.MoveTo(gameObject, iTween.Hash("position", onTargetPos, "time", 1, "delay", 1, "oncomplete", "OnTargetAction"));
            }
            else
            {
                iTween.MoveTo(gameObject, iTween.Hash("position", onTargetPos, "time", 1, "oncomplete", "OnTargetAction"));
            }
            


            if (scaleOnTarget && useScaleEffect)
            {
                // The one-second delay matches the start of the final move when the move effect is
                // used.
                iTween.ScaleTo(gameObject, iTween.Hash("scale", onTargetScale, "time", 1, "delay", 1));
            }


			if (DelTarget) {
				// Destroys only the target's Collider2D component, not its GameObject, so the
				// target gives no more trigger contacts.
				Destroy (other);
			}


            
            

            targetTransform = other.transform;
            // Parenting to the target makes the item follow it after landing.
            gameObject.transform.parent = other.transform;

            // In this mode the new sprite and sorting are applied at once, and the sorting is also
            // copied to child renderers; changeOnDoneMove applies them in OnTargetAction to this
            // renderer only.
            if (SpriteChangeMode == SPRITECHANGEMODE.changeOnTriggerEnter)
            {
                if (useNewSprite)
                {
                    GetComponent<SpriteRenderer>().sprite = newSprite;
                }

                if (useNewSortingName)
                {
                    GetComponent<SpriteRenderer>().sortingLayerName = newSortingName;

                    foreach (Transform child in transform)
                    {
                        if (child.GetComponent<SpriteRenderer>() != null)
                        {
                            child.GetComponent<SpriteRenderer>().sortingLayerName = newSortingName;
                        }
                    }
                }

                if (useNewSorting)
                {
                    GetComponent<SpriteRenderer>().sortingOrder = newSorting;

                    foreach (Transform child in transform)
                    {
                        if (child.GetComponent<SpriteRenderer>() != null)
                        {
                            child.GetComponent<SpriteRenderer>().sortingOrder = newSorting;
                        }
                    }
                }
            }

            if(soundPlay!=null)
            {
                // The sound and the win effect wait DelayTimeSoundPlay seconds and are scheduled
                // only when a clip is set.
                Invoke("PlaySound", DelayTimeSoundPlay);
            }


            isDone = true;
        }
    }

    public void OnTargetAction()
    {
        // With the scale tween off, the size jumps to onTargetScale here instead.
        if (scaleOnTarget && !useScaleEffect)
        {
            transform.localScale = onTargetScale;
        }

        if (SpriteChangeMode == SPRITECHANGEMODE.changeOnDoneMove)
        {
            if (useNewSprite)
            {
                GetComponent<SpriteRenderer>().sprite = newSprite;
            }

            if (useNewSortingName)
            {
                if(GetComponent<SpriteRenderer>()!=null)
                {
                GetComponent<SpriteRenderer>().sortingLayerName = newSortingName;
                }
                
            }

            if (useNewSorting)
            {
                if(GetComponent<SpriteRenderer>()!=null)
                {
                GetComponent<SpriteRenderer>().sortingOrder = newSorting;
                }
                
            }
        }


        if (useNewRotation)
        {
            transform.localRotation = Quaternion.Euler(newRotation);
        }

        if (haveNewParent)
        {
            // Runs after the move, so it can take the item away from the target parent set on
            // contact.
            transform.parent = newParent;
        }

		if (ActiveOtherOnTarget) {
			thing2Active.SetActive(true);
		}

        

        if (DestroyOnDone)
        {
            // Comes last so that every other change is made first; the item and its children are
            // removed.
            Destroy(gameObject);
        }
    }

    public bool checkDone()
    {
        return isDone;
    }

    void PlaySound ()
    {
        if(soundPlay!=null)
        {
            // Plays at the world origin, not at the target.
            AudioSource.PlayClipAtPoint(soundPlay, Vector3.zero);
        }
        

        if(winffect!=null)
        {
            // targetTransform was stored on contact, so the effect appears at the target's
            // position when the delay ends.
            Instantiate(winffect, targetTransform.position, Quaternion.identity);
        }
    }
}
