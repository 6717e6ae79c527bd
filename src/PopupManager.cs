using UnityEngine;

public class PopupManager : MonoBehaviour {

    public GameObject watchvideobar;

    public static PopupManager pm;

    void Awake () {

        pm = this;
    }

    public void watchvideobarenable()
    {
        watchvideobar.SetActive(true);
    }

    public void watchvideobardisable()
    {
        watchvideobar.SetActive(false);
    }
}
