/*
 * Activates cam2 once anything tagged motion enters this trigger. Nothing here deactivates it.
 */
using UnityEngine;

public class Collision_Cam_Move : MonoBehaviour {

    public GameObject cam2;

    void OnTriggerEnter(Collider collision_info)
    {
        if (collision_info.gameObject.transform.tag == "motion")
        {
            cam2.SetActive(true);
        }
    }
}
