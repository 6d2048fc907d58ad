using UnityEngine;

/// <summary>
/// One disc. tID is its team and pID its slot, as MatchManager sets them; a selected disc shows the
/// selection circle and is sent off when the touch is released.
/// </summary>
public class Player : MonoBehaviour {
	public int tID;
	public int pID;
	public bool isSelected;

	private MatchManager matchManager;

	// The speed grows with the distance to the release point, up to maxSpeed.
	private float maxSpeed = 35;
	private float speedPerUnit = 3;

	void Start ()
	{
		matchManager = GameObject.FindGameObjectWithTag ("MatchManager").GetComponent<MatchManager> ();
	}

	public void SetSelected(bool selected)
	{
		isSelected = selected;
		if(selected)
			GetComponent<SpriteRenderer>().sprite = matchManager.selCircleSprite;
		else
			GetComponent<SpriteRenderer>().sprite = null;
	}

	public void startMoving(Vector3 point)
	{
		float speed = Vars.distance(transform.position.x, transform.position.y, point.x, point.y) * speedPerUnit;
		if(speed > maxSpeed)
			speed = maxSpeed;
		move(point, speed);
	}

	public void startMovingAI(Vector3 target)
	{
		move(target, matchManager.GetAIMaxSpeed());
	}

	public void startMovingAISlow(Vector3 target)
	{
		move(target, matchManager.GetAIMaxSpeed() / 2);
	}

	private void move(Vector3 target, float speed)
	{
		float angle = Vars.angle(transform.position.x, transform.position.y, target.x, target.y);
		rigidbody.velocity = new Vector3(Mathf.Cos(Mathf.Deg2Rad*angle)*speed, Mathf.Sin(Mathf.Deg2Rad*angle)*speed, 0);
	}
}
