using UnityEngine;

public class TimerScript : MonoBehaviour {

    public float timeLeft;

    // Update is called once per frame
    void Update () {

        // Stops at exactly 0, which checK_Time_ compares with.
        if (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft < 0)
            {
                timeLeft = 0;
            }
        }
    }
}
