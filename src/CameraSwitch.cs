/*
 * At start, copies each mycams entry into the same slot of the camswitch-tagged CamScript's
 * cameraManual array.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour {

    public GameObject[] mycams; 

	void Start () {

        for(int i = 0; i < mycams.Length; i++)
        {
            GameObject.FindGameObjectWithTag("camswitch").GetComponent<CamScript>().cameraManual[i] = mycams[i];
        }
	}
}
