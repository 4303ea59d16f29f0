/*
 * Every frame, replaces the object's rotation with a fixed one picked by its name: Health and
 * Stamina get a quarter turn about x, Aura a half turn about y, and anything else a quaternion
 * with only w set.
 */
using UnityEngine;

public class FaceCameraScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (gameObject.transform.name == "Health" || gameObject.transform.name == "Stamina")
        {
            transform.rotation = new Quaternion(-Mathf.Sqrt(.5f), 0, 0, Mathf.Sqrt(.5f));
        }
        else if(this.name == "Aura")
        {
            transform.rotation = new Quaternion(0, 1, 0, 0);
        }
        else
        {
            transform.rotation = new Quaternion(0, 0, 0, Mathf.Sqrt(.5f));
        }
	}
}
