using UnityEngine;

public class Goal : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider col)
	{
		// Only the ball scores; players entering the trigger are ignored.
		if(col.gameObject.tag=="Ball")
		{
			GameObject matchManager = GameObject.FindGameObjectWithTag("MatchManager");
			// The goal's own tag tells the manager which side conceded.
			matchManager.GetComponent<MatchManager>().addGoal(gameObject.tag);
		}
	}
}
