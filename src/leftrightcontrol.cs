using UnityEngine;

public class leftrightcontrol : MonoBehaviour
{
    bool released; // set on release to move back...
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            released = true;
        }

        if (Input.GetMouseButtonDown(0))
        {
            released = false;
        }

        // Stays set after release, so easing continues until the next press.
        if (released) // anim - back to center
        {
            // Each frame closes 10*deltaTime of the gap to 0.5, about a sixth at 60 fps.
            GetComponent<UIScrollBar>().value = Mathf.Lerp(GetComponent<UIScrollBar>().value, 0.5f, 10 * Time.deltaTime);
        }
    }

}
