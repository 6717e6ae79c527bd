using UnityEngine;
using UnityEngine.UI;

public class speed_Test : MonoBehaviour
{
    private float speed_Val;
    public Text Display_Speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Speed in units per second, rounded to a whole number, e.g. 3.6 becomes 4.
        speed_Val = Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude);
        Display_Speed.text = speed_Val.ToString();
    }
}
