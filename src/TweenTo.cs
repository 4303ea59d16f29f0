using UnityEngine;

/// <summary>
/// Carries a ranged attack's arrow effect from the attacker to its target over the next frames and
/// removes it once it arrives.
/// </summary>
public class TweenTo : MonoBehaviour {

	//how far the arrow travels each second
	private const float SPEED = 30f;

	private Vector3 target;
	private bool tweening = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(tweening)
		{
			transform.position = Vector3.MoveTowards(transform.position, target, SPEED * Time.deltaTime);
			// MoveTowards lands exactly on the target, so the arrow is removed on the frame it
			// arrives.
			if(transform.position == target)
			{
				tweening = false;
				Destroy(gameObject);
			}
		}
	}

	public void tween(Vector3 from, Vector3 to){
		transform.position = from;
		target = to;
		tweening = true;
	}
}
