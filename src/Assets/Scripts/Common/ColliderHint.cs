/*
 * Pulses an object as a hint while it is usable, which means only while its Collider2D is enabled
 * and it sits exactly at the local position recorded at Start or by Reset. ScaleDo runs every
 * timeUpdate seconds and flips the target between the rest scale and a larger one, while Update
 * eases toward that target each frame. When the hint is off, the rest scale and white colour come
 * straight back. With controlOther, the scale is read from and written to otherThing as well.
 */
using UnityEngine;

public class ColliderHint : MonoBehaviour {

    enum HINTMODE { color, scale};


    static HINTMODE hintMode = HINTMODE.scale;



    static bool useStartPosRule = true;//kieerm tra vi tri ban dau
    static float timeUpdate = 0.5f;

    bool canShow;

    public bool controlOther;
    public GameObject otherThing;



    public Vector3 targetScaleValue = new Vector3(0.1f, 0.1f, 0);
    private Vector3 targetScale;
    private Vector3 tempScale;

   


    private SpriteRenderer sr;

    private Vector3 startPos;

    private Vector3 scale1;
    private Vector3 scale2;


	// Use this for initialization
	void Start () {
        scale1 = transform.localScale;

        if (controlOther)
        {
            scale1 = otherThing.transform.localScale;
        }

        // For example, a rest scale of (1,1,1) with the default targetScaleValue gives
        // (1.1,1.1,1).
        scale2 = scale1 + targetScaleValue;

        targetScale = scale1;
        tempScale = Vector3.one;
        sr = GetComponent<SpriteRenderer>();

        startPos = transform.localPosition;

        InvokeRepeating("ScaleDo", 0, timeUpdate);
	}

    public void Reset()
    {
        // Call this after moving the object on purpose; otherwise the new spot counts as moved
        // away and the hint stays off.
        startPos = transform.localPosition;
    }
	
	// Update is called once per frame
	void Update () {
        if(GetComponent<Collider2D>()!=null)
        {
            if (!GetComponent<Collider2D>().enabled)
            {
                if (canShow)
                {
                    canShow = false;
                }


            }
            else
            {
                if (!canShow)
                {
                    canShow = true;
                }

                if (transform.localPosition != startPos)
                {
                    canShow = false;
                }
            }
        }
        else
        {
            canShow = false;
        }

        if (!canShow)
        {
            if (transform.localScale != scale1)
            {
                transform.localScale = scale1;
            }

            if(controlOther)
            {
                otherThing.transform.localScale = scale1;
            }

            if(sr!=null)
            {
                if (sr.color != Color.white)
                {
                    sr.color = Color.white;
                }
            }
        }
        else
        {
            if (hintMode == HINTMODE.scale)
            {
                // Closes 10% of the remaining gap each frame, so the half-second flips make a
                // smooth pulse; the value is read from this transform even with controlOther.
                tempScale = Vector3.Lerp(transform.localScale, targetScale, 0.1f);
                transform.localScale = tempScale;
                if(controlOther)
                {
                    otherThing.transform.localScale = tempScale;
                }
            }
        }
	}

    void ScaleDo()
    {
        if (!canShow)
        {
            return;
        }
        if(hintMode == HINTMODE.scale)
        {
            if(targetScale==scale1)
            {
                targetScale = scale2;
            }
            else
            {
                targetScale = scale1;
            }
        }

        if(hintMode==HINTMODE.color)
        {
            if(sr!=null)
            {
                if (sr.color == Color.white)
                {
                    sr.color = Color.gray;
                }
                else
                {
                    sr.color = Color.white;
                }
            }
        }
        

        
        
    }
    
}
