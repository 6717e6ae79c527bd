/*
 * PauseButton toggles Time.timeScale between 0 and 1, with i tracking the paused state; Start
 * always unpauses.
 */
using UnityEngine;

public class Pause : MonoBehaviour {


	public GameObject PauseScreen;

	int i;

	void Start () {
	


		Time.timeScale=1;
	}

	public void Cam(){

	}

	public void PauseButton(){

		if (i == 0 && Time.timeScale == 1) {
			
			i = 1;
			
			Time.timeScale = 0;
			
		}
		else
		{
			
			i=0;
			
			Time.timeScale=1;
			
		}
		







		}	
	
	}
