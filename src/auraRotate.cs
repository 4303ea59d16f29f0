using UnityEngine;

public class auraRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Turns one degree about the local Y axis each frame, so spin speed follows frame rate.
	/// </summary>
	void LateUpdate () {
        gameObject.transform.Rotate(0,1,0);
	}
}
