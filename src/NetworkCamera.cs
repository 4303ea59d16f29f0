using UnityEngine;

/// <summary>
/// Camera component with empty lifecycle hooks.
/// </summary>
public class NetworkCamera : MonoBehaviour {

	// Use this for initialization
	void Awake () {
    }

    void Start() {
    }
	
	// Update is called once per frame
	void Update () {
	}
}
