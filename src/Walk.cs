using UnityEngine;

public class Walk : MonoBehaviour
{
    public GameObject dummy;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()       
    {
    }

    /// <summary>
    /// Unity calls this only when a trigger collider and a Rigidbody are involved.
    /// </summary>
    void OnTriggerEnter(Collider info)
    {
        Debug.Log("Entered");
    }
}
