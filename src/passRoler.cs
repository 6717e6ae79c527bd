/*
 * Enables the Animator on roler_pass once a collider tagged "motion" enters this object's trigger.
 */
using UnityEngine;

public class passRoler : MonoBehaviour
{
    // need roler to pass animation
    public GameObject roler_pass;

    void OnTriggerEnter(Collider hit_Info)
    {
        if (hit_Info.gameObject.tag == "motion")
        {
            print("Nimda");
            // Nothing here disables it again, so later entries leave it running.
            roler_pass.GetComponent<Animator>().enabled = true;
        }
    }
}
