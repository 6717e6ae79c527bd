/*
 * Cycles through camera objects on each CamClick call. Every branch first deactivates the whole
 * cameraManual array and then activates one entry, so after a click only one array entry is on.
 */
using UnityEngine;

public class CamScript : MonoBehaviour {
	
    public GameObject[] cameraManual;

    private int i;


	// Use this for initialization
	void Start () {


	}
	

	public void CamClick() {

        // After each click, i equals the index just activated. It starts at 0 by default, so the
        // first click shows index 1. The array needs at least four entries.
        if (i == 0) {
     
            for (int j = 0; j < cameraManual.Length; j++)
            {
                cameraManual[j].SetActive(false);
            }
            cameraManual[1].SetActive(true);
            i++;
        }
        else if(i == 1) {

            for (int j = 0; j < cameraManual.Length; j++)
            {
                cameraManual[j].SetActive(false);
            }
            cameraManual[2].SetActive(true);
            i++;
        }
        else if (i == 2)
        {
            for (int j = 0; j < cameraManual.Length; j++)
            {
                cameraManual[j].SetActive(false);
            }
            cameraManual[3].SetActive(true);
            i++;
        }
		else if(i == 3)
        {
            for (int j = 0; j < cameraManual.Length; j++)
            {
                cameraManual[j].SetActive(false);
            }
            cameraManual[0].SetActive(true);
            i = 0;
        }

    }

}
