/*
 * Shows the lock state of one coaster on the selection screen. It publishes itself through the
 * static cis. The PlayerPrefs key is the object's name plus "Locked", and a value of 1 means
 * unlocked. coastorselect sets the tag and the lock, cost, buy and play objects to match, and
 * yupdate re-runs it.
 */
using UnityEngine;

public class CoasterInfoScript : MonoBehaviour {

    public string carName;
    public int cost;
    public GameObject locks;
    public GameObject buy;
    public GameObject play;
    public GameObject costlabel;

    public static CoasterInfoScript cis;


    void Start () {

        cis = this;

        // This is run on every start, so the coaster named Coaster1 always reads as unlocked.
        PlayerPrefs.SetInt("Coaster1Locked", 1);

        carName = name;
        coastorselect();
    }

    public void coastorselect()
    {
        // A missing key reads as 0 here, so a coaster that was never bought shows as locked.
        if (PlayerPrefs.GetInt(carName + "Locked") == 0)
        {
            this.gameObject.tag = "Locked";
            locks.SetActive(true);
            costlabel.SetActive(true);
            buy.SetActive(true);
            play.SetActive(false);

            PopupManager.pm.watchvideobarenable();
        }
        else
        {
            this.gameObject.tag = "UnLocked";
            locks.SetActive(false);
            costlabel.SetActive(false);
            buy.SetActive(false);
            play.SetActive(true);

            PopupManager.pm.watchvideobardisable();
        }
    }

    public void yupdate()
    {
        coastorselect();
    }
}
