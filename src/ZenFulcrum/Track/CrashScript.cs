/*
 * Reacts to the cart's trigger collisions. Tagged obstacles crash the cart while it is moving, a
 * trigger named Hitend pays out level cash and advances the saved level in PlayerPrefs, and other
 * tags drive two character Animators and the ambience object. Start must run first, because it
 * caches the Animators and LevelCash. Crash and finish paths both load the LevelComplete scene two
 * seconds later, and the LevelResults value saved before then (0 for a crash, 1 for a finish)
 * tells them apart.
 */
using UnityEngine;
using UnityEngine.UI;


namespace ZenFulcrum.Track
{
	public class CrashScript : MonoBehaviour {

		public GameObject Ambiencebg;
		private Animator anim_man;
		private Animator anim_fem;
		public GameObject AnimMan;
		public GameObject AnimFem;
		GameObject[] animatedObjects;

		public GameObject stop_Follow;
		public int[] Levelcoins;
		public int LevelCash;


		void Start () {

			// The ambience object is looked up by name and may be missing, so each use below
			// checks it for null.
			Ambiencebg=GameObject.Find("BGA");
			
			if (Ambiencebg != null) {
				
				Ambiencebg.SetActive (false);
			}


			// These values start as a failed, unpaid run; GameplayStart 0 lets the finish trigger
			// pay out once.
			PlayerPrefs.SetInt("LevelResults",0);
			PlayerPrefs.SetInt("GameplayStart",0);

			anim_man=AnimMan.GetComponent<Animator>();
			anim_fem=AnimFem.GetComponent<Animator>();

            // LevelSelected indexes Levelcoins, so it must lie within the array's length.
            LevelCash = Levelcoins[PlayerPrefs.GetInt("LevelSelected")];

		

		}




		void Update (){

					
		}


			void OnTriggerEnter (Collider other) {

			// This only crashes a moving cart; disabling TrackCart hands the cart to physics
			// before the forward push.
			if(other.gameObject.tag =="Hit"){ if (TrackCart.movementvalue != 0) {

					gameObject.GetComponent<TrackCart> ().enabled = false;
					gameObject.GetComponent<Rigidbody> ().AddRelativeForce (Vector3.forward * 500);



					Debug.Log("Crashed");

						PlayerPrefs.SetInt("LevelResults",0);


					// Invoke looks the method up by its name string, so this must match
					// CrashedCarts exactly.
					Invoke("CrashedCarts", 2f);

					// Unparenting the camera, found by the exact name "Main camera", stops it from
					// following the crashing cart.
					GameObject.Find("Main camera").transform.parent=null;
				}
			}
				
				
				// This obstacle crashes the cart only above movement 0.5, and half a second later
				// Wait releases the follow camera.
				if(other.gameObject.tag =="Shit"){ if(TrackCart.movementvalue >0.5 ){

					gameObject.GetComponent<TrackCart>().enabled=false;
					gameObject.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward*500);


				
					PlayerPrefs.SetInt("LevelResults",0);

					

					Invoke("CrashedCarts",2f);

					Invoke("Wait",0.5f);

				}
			}




			if (other.gameObject.transform.name == "Hitend") {



					// The GameplayStart flag keeps a second Hitend entry in the same scene from
					// paying cash or advancing the level again.
					if (PlayerPrefs.GetInt ("GameplayStart") == 0) {
						PlayerPrefs.SetInt ("GameplayStart", 1);

					PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") + LevelCash);

						PlayerPrefs.SetInt ("LevelCash", LevelCash);


						// Levels run 0 to 29. For example, Level 5 becomes 6 and lifts Levellock
						// to 6 if it was lower, while Level 29 wraps to 0 and leaves Levellock
						// alone.
						if (PlayerPrefs.GetInt ("Level") < 29) {
							PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);

							if (PlayerPrefs.GetInt ("Levellock") < PlayerPrefs.GetInt ("Level")) {
								
								PlayerPrefs.SetInt ("Levellock", PlayerPrefs.GetInt ("Level"));
							}
						} else {
							
							PlayerPrefs.SetInt ("Level", 0);
						}


						Debug.Log (PlayerPrefs.GetInt ("Level") + "levelno");

						Debug.Log ("TotalCash" + PlayerPrefs.GetInt ("TotalCash"));

						Debug.Log ("LevelCash" + PlayerPrefs.GetInt ("LevelCash"));
					

						
						PlayerPrefs.SetInt ("LevelResults", 1);
					}
					//level Complete
					Invoke("CrashedCarts",2f);
		
			}
			






			// Each of the tags dink, jink, bink and chick plays a pair of state names, which must
			// exist in the Animators' controllers.
			if(other.gameObject.tag =="dink"){
				if (Ambiencebg != null) {
					Ambiencebg.SetActive (true);
				}

				anim_man.Play("A");
				anim_fem.Play("clap");

			}
			if(other.gameObject.tag =="jink"){
				anim_man.Play("HandShake");
				anim_fem.Play("A");

			}
			if(other.gameObject.tag =="bink"){
				anim_man.Play("clap");
				anim_fem.Play("HandShake");

			}


			if(other.gameObject.tag =="chick"){
				if (Ambiencebg != null) {
					Ambiencebg.SetActive (false);
				}
				anim_man.Play("sitleft");
				anim_fem.Play("sitright");
				
			}
		}

		void Wait(){
			
			// This needs a LookCamera component on stop_Follow.
			stop_Follow.gameObject.transform.parent=null;
			stop_Follow.GetComponent<LookCamera>().enabled=true;

		}
		
		public void Reload(){

			// Scene 0 is the first scene in the build settings.
			Application.LoadLevel(0);

			
			
		}
		
		void CrashedCarts(){

		
			
			// Crash and finish both end here; the LevelResults value saved earlier is what tells
			// them apart.
			Application.LoadLevel("LevelComplete");
			
			
		}

		
		
	}


}
