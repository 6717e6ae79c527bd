/*
 * Update1 shows SelectCart and hides old. Unity does not call it on its own.
 */
using UnityEngine;

public class Debug1 : MonoBehaviour {

    public GameObject SelectCart;
    public GameObject old;

	void Start () {

	}

    public void Update1 () {

        SelectCart.SetActive(true);
        old.SetActive(false);

	}




}
