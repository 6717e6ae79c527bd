/*
 * Deactivates every coaster, then activates the one at the SelectedCoaster index from PlayerPrefs,
 * which is 0 when the key is unset.
 */
using UnityEngine;

public class CoasterControllerScript : MonoBehaviour {

    public GameObject[] Coasters;
    
	// Use this for initialization
	void Start () {
		
        for(int i = 0; i < Coasters.Length; i++)
        {
            Coasters[i].SetActive(false);
        }

        Coasters[PlayerPrefs.GetInt("SelectedCoaster")].SetActive(true);

	}
	
}
