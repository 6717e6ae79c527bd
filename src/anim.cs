using UnityEngine;

public class anim : MonoBehaviour
{
	private Animator animchange;
	// Use this for initialization
	void Start()
	{
		animchange = GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update()
	{
		// GetKey stays true while A is held, so Play is called every frame.
		if (Input.GetKey(KeyCode.A))
		{
			animchange.Play("Clap");
		}
	}
}
