using UnityEngine;

public class Ball : MonoBehaviour {
	private MatchManager matchManager;

	// Use this for initialization
	void Start () 
	{
		// Needs a MatchManager tagged object in the scene before Start, or later calls throw.
		matchManager = GameObject.FindGameObjectWithTag ("MatchManager").GetComponent<MatchManager> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Holds the ball still whenever the match clock is stopped, every frame.
		if(!matchManager.timerEnabled)
		{
			rigidbody.velocity = Vector3.zero;
		}
	}

	void OnCollisionEnter(Collision col)
	{
		if(Vars.sound)
			matchManager.audio.PlayOneShot(matchManager.kick);
	}
}
