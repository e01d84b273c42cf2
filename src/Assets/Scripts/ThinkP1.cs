/*
 * Sets the Animator's "stage" integer to zero, or deactivates its object.
 */
using UnityEngine;

public class ThinkP1 : MonoBehaviour {
    public void s0()
    {
        GetComponent<Animator>().SetInteger("stage", 0);
    }

    public void HideThink()
    {
        gameObject.SetActive(false);
    }
}
