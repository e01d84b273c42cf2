/*
 * Spawns xaphongPrefab copies while this object moves across colliders tagged targetName, and
 * plays its AudioSource during spawning. Spawning is skipped while an assigned checker is
 * inactive. The sound stops when the object leaves the tagged collider or rests at its drag start
 * position.
 */
using UnityEngine;

public class makeWhenTouchTag : MonoBehaviour
{
    public GameObject xaphongPrefab;
    public string targetName = "Dust";
    public int maxSpawn = 10;
    public Transform thing2Parent;
    public GameObject checker;
    public float Dis = 1;
    Vector3 PrePos;
    Vector3 startPos;
    Drag drag;

    void Start()
    {
        drag = GetComponent<Drag>();
        startPos = transform.localPosition;
    }

    void Update()
    {
        if(drag != null)
        {
            // Re-read every frame because Drag can change the start position.
            startPos = drag.getStartPos();
        }
        if (transform.localPosition == startPos)
        {
            if (audio != null)
            {
                audio.Stop();
            }
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (checker != null)
        {
            if (!checker.activeSelf)
            {
                return;
            }
        }



        if (other.tag == targetName)
        {
            Debug.Log("Make");
            if (thing2Parent == null)
            {
                // The check uses >, so with maxSpawn 10 and 10 children one more is made, giving
                // 11, before spawning stops.
                if (other.transform.childCount > maxSpawn)
                {
                    return;
                }
            }
            else
            {
                if (thing2Parent.childCount > maxSpawn)
                {
                    return;
                }
            }

            // PrePos is refreshed on every stay call, so this measures movement since the previous
            // physics step, not since the last spawn. With Dis 1, the object must move over 1 unit
            // within a single step to spawn.
            if (Vector3.Distance(transform.position, PrePos) > Dis)
            {
                GameObject tempObject = (GameObject)Instantiate(xaphongPrefab, transform.position, Quaternion.identity);
                if (audio != null)
                {
                    if (!audio.isPlaying)
                    {
                        audio.Play();
                    }
                }
                if (thing2Parent == null)
                {
                    // Parented to the touched object, so spawns move and are destroyed with it.
                    tempObject.transform.parent = other.transform;
                }
                else
                {
                    tempObject.transform.parent = thing2Parent;
                }
            }

            PrePos = transform.position;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == targetName)
        {
            if (audio != null)
            {
                audio.Stop();
            }
        }
    }
}
