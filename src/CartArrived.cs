/*
 * Ends the level once the input slider has run down to zero and a motion-tagged collider stays
 * inside this trigger. It hides the game UI and loads LevelComplete one second later.
 */
using UnityEngine;

public class CartArrived : MonoBehaviour {

    public GameObject Input_Bar;
    public GameObject UI_Game;
    public GameObject UI_Buttons;
    


	// Use this for initialization
	void Start () {


    }

    void OnTriggerStay(Collider cartArrived_Info)
    {

        if (Input_Bar != null && Input_Bar.GetComponent<UISlider>().value <= 0f)
        {
            if (cartArrived_Info.transform.tag == "motion")
            {

                UI_Game.SetActive(false);
                UI_Buttons.SetActive(false);
                // OnTriggerStay fires on every physics step, so this guard schedules only one
                // pending load.
                if (!IsInvoking("levelcomplete"))
                    Invoke("levelcomplete", 1.0f);
            }

        }
    }

    void levelcomplete()
    {
        Application.LoadLevel("LevelComplete");
    }



}
