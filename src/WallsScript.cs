using UnityEngine;

public class WallsScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hiding only the renderer keeps the collider active, so exit still fires.
	/// </summary>
	void OnMouseOver(){
		renderer.enabled = false;
	}
	
	void OnMouseExit(){
		renderer.enabled = true;
	}
}
