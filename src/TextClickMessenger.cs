using UnityEngine;

public class TextClickMessenger : MonoBehaviour {

	private GameObject receiver;
	private string onClickName = string.Empty;
	
	// Use this for initialization
	void Start () {
		//A reference to the object where the attached script is located
		receiver = GameObject.Find("Camera"); 
	}
	
	void OnMouseEnter () {
		//Enable color change when cursor is over the text
		renderer.material.color = new Color(255, 0, 0);
	}
	
	void OnMouseOver () {
		// Fires once, on the frame the left button is released while the pointer is still over
		// this text.
		if (Input.GetMouseButtonUp(0)) {
			//Asks for the name of the text which is used as the name of the method
			onClickName = transform.name;
			//Calls the method with that name on the receiver
			receiver.SendMessage(onClickName);
		}
	}
	
	void OnMouseExit () {
		//Change color back to original color when cursor is moved away from the text
		renderer.material.color = new Color(255, 255, 255);
	}
}
