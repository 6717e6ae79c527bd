/*
 * Each frame it faces Target_Enemy and moves along its local right axis at speed units per second.
 * Stop, scheduled five seconds out by Start, deactivates the object.
 */
using UnityEngine;

public class LookToEnemy : MonoBehaviour {

    public Transform Target_Enemy;

    public float speed;

    private int i;

	

    void Start()
    {
       
            Invoke("Stop", 5.0f);
    }

    void Update()
    {
            transform.LookAt(Target_Enemy);
            transform.Translate(Vector3.right * Time.deltaTime * speed);           
            {
                if (gameObject.activeSelf)
                {
                    Start();
                }
            }
    
    }

    void Stop()
    {
        gameObject.SetActive(false);
    }

   

}
