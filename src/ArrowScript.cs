/*
 * Scrolls this object's material texture sideways: Inc and Inc1 call each other every 0.1 seconds,
 * each lowering val by 0.01, and Update applies val as the horizontal offset.
 */
using UnityEngine;

public class ArrowScript : MonoBehaviour {

    Renderer offset_Move;
    float val=-0.01f;

	
	void Start ()
    {
        offset_Move = gameObject.GetComponent<Renderer>();
        Inc();
	}
	
	void Update ()
    {
            offset_Move.material.mainTextureOffset = new Vector2(val,0);
	}

    void Inc()
    {
        if(val<0)
        {
            val -= 0.01f;
            Invoke("Inc1", 0.1f);
        }
    }
    void Inc1()
    {
        if (val < 0)
        {
            val -= 0.01f;
            Invoke("Inc", 0.1f);
        }
    }

}
