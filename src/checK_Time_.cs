using UnityEngine;

public class checK_Time_ : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Needs TimerScript on this object; prints every frame timeLeft is exactly zero.
        if (this.GetComponent<TimerScript>().timeLeft == 0)
        {
            print("TimeUP");
        }
    }
}
