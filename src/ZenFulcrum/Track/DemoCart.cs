/*
 * Drives a demo cart from keyboard input and plays a level-complete effect when the cart hits a
 * Hit trigger. Each frame, Update moves the cart along its local axes. A Hit contact detaches the
 * camera, stops TrackCart, shows the display and reload objects and sets animatingLevelComplete.
 * While that flag is set, Update drifts and spins every object tagged damn and queues down, which
 * clears the flag and settles those objects.
 */
using UnityEngine;

namespace ZenFulcrum.Track
{
	/**     
	 * Controls the carts in the demo.
	 */
	public class DemoCart : MonoBehaviour
	{
		
		public float speed = 10.0f;
		GameObject[] animatedObjects;

		public GameObject display;
		public GameObject reload;
		public GameObject cam;

		bool animatingLevelComplete;

		void Start () {
		
		}
		
		void Update () {

		// The vertical axis times speed gives units per second, scaled by frame time: at speed 10
		// and axis 1, 60 fps moves about 0.167 units a frame.
		float translation = Input.GetAxis("Vertical") * speed;
			translation *= Time.deltaTime;
		transform.Translate(0, 0, translation);

		if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			// Velocity is zeroed only on the frame the key goes down, not while it is held; this
			// needs a Rigidbody.
			gameObject.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			Debug.Log ("DownArrow");
		}
		if (Input.GetKey (KeyCode.RightArrow)) {


			// Held arrows strafe at speed units per second along the cart's local x axis.
			transform.Translate (Vector3.right * speed * Time.deltaTime);
			Debug.Log ("RightArrow");
		}
		if (Input.GetKey (KeyCode.LeftArrow)) {
			
			
			transform.Translate (Vector3.left * speed * Time.deltaTime);
			Debug.Log ("LeftArrow");
		}








//level complete animation
			if(animatingLevelComplete)
			{
				// Runs every frame while the animation plays. Indices 0 to 4 rise 0.02 and drift sideways
				// by +0.01, -0.02, +0.03, -0.04 and +0.05; any further objects only spin.
				animatedObjects=GameObject.FindGameObjectsWithTag("damn");

				// Which object gets which drift depends on the order the tag lookup returns.
				for (int i = 0; i < animatedObjects.Length; i++) {

					if (i == 0) {
						animatedObjects [i].transform.position = new Vector3 (animatedObjects [i].transform.position.x + 0.01f, animatedObjects [i].transform.position.y + 0.02f, animatedObjects [i].transform.position.z);
					}
					if (i == 1) {
						animatedObjects [i].transform.position = new Vector3 (animatedObjects [i].transform.position.x - 0.02f, animatedObjects [i].transform.position.y + 0.02f, animatedObjects [i].transform.position.z);
					}
					if (i == 2) {
						animatedObjects [i].transform.position = new Vector3 (animatedObjects [i].transform.position.x + 0.03f, animatedObjects [i].transform.position.y + 0.02f, animatedObjects [i].transform.position.z);
					}
					if (i == 3) {
						animatedObjects [i].transform.position = new Vector3 (animatedObjects [i].transform.position.x - 0.04f, animatedObjects [i].transform.position.y + 0.02f, animatedObjects [i].transform.position.z);
					}
					if (i == 4) {
						animatedObjects [i].transform.position = new Vector3 (animatedObjects [i].transform.position.x + 0.05f, animatedObjects [i].transform.position.y + 0.02f, animatedObjects [i].transform.position.z);
					}

					// Rotation is per frame rather than per second, so the spin speed follows the
					// frame rate.
					animatedObjects[i].transform.Rotate(1,1,1);

				

				}

				// Queued once while the animation plays, so down runs once, lowering 0.03.
				if (!IsInvoking ("down"))
					Invoke ("down", 2f);
			}
			

		}



		/// <summary>
		/// Clearing the flag first stops Update from moving or spinning the objects any further.
		/// </summary>
		void down (){
			animatingLevelComplete = false;
			// Every tagged object needs an Animator and a BoxCollider; animatedObjects comes from the
			// last Update.
			for(int i=0; i < animatedObjects.Length;i++){
				animatedObjects[i].transform.Rotate(1,1,1);
				// Disabling the Animator keeps it from overriding the final transform, and
				// enabling the BoxCollider gives each object collision.
				animatedObjects[i].GetComponent<Animator>().enabled=false;
				animatedObjects[i].GetComponent<BoxCollider>().enabled=true;



				animatedObjects[i].transform.position=new Vector3(animatedObjects[i].transform.position.x,animatedObjects[i].transform.position.y-0.03f,animatedObjects[i].transform.position.z);
			}
		}


		void OnTriggerEnter (Collider other) {
			
			// Unlike the crash handling elsewhere, a hit here loads no scene; it starts the
			// on-screen effect.
			if(other.gameObject.tag =="Hit"){


				// The camera is detached so it stops following the cart.
				cam.transform.parent=null;
				
				
				gameObject.GetComponent<TrackCart>().enabled=false;


				Debug.Log("Crashed");
			
				display.SetActive(true);
				reload.gameObject.SetActive(true);

				animatingLevelComplete=true;

			}




		}




		public void Reload(){

			// This reloads build scene 0.
			Application.LoadLevel(0);

			
			
		}

		}
		
		
}
