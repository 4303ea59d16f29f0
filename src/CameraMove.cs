using UnityEngine;

public class CameraMove : MonoBehaviour {

	private int windowHeight;
	private int windowWidth;
	private Rect screenRect;
	private float speedX;
	private float speedY;

	//used to determine if the user is zooming out too far
	private const int MAX_SCROLL_OUT = 70;
	
	//used to determine if the user is trying to zoom in too far
	private const int MAX_SCROLL_IN = 35;
	
	//how far from the window edge the mouse cursor must be before the
	//camera begins to move
	private const int SCREEN_BOUNDS = 20;

	//how quickly the camera will move based on mouse position.
	private const float SPEED_MODIFIER = .5f;

	//default starting speed for the camera's speedX and speedY
	private const int DEFAULT_SPEED = 75;
	
	//the bounds of the camera's x movement
	private const int MAX_SCREEN_X = 150;

	//the bounds of the camera's y movement
	private const int MAX_SCREEN_Y = 100;
	
	//used for determing speed of the camera pan
	private const int WINDOW_HEIGHT = 768;
	
	//used for determing speed of the camera pan
	private const int WINDOW_WIDTH = 1024;

	void Start () {
		// Both sizes are the screen less two pixels.
		windowHeight = Screen.height - 2;
		windowWidth = Screen.width - 2;
		screenRect = new Rect (0, 0, Screen.width, Screen.height);

		// Pan speed scales with the window against 1024 x 768. On a 1024-pixel-wide screen (1022
		// here), this gives 37.5 * 1022 / 1024, about 37.4 units per second.
		speedX = (DEFAULT_SPEED * SPEED_MODIFIER) * ((float) windowWidth / WINDOW_WIDTH);
		speedY = (DEFAULT_SPEED * SPEED_MODIFIER) * ((float) windowHeight / WINDOW_HEIGHT);
	}
	
	/// <summary>
	/// Update this instance.
	/// This allows the camera to move and to zoom.
	/// </summary>
	void FixedUpdate () {

		// When the cursor is outside the window, nothing pans or zooms, so an unfocused window
		// does not drift.
		if (!screenRect.Contains (Input.mousePosition)) {
			return;
		}

		//if mouse position in within the bounds set by the class variables
		if (Input.mousePosition.x > (Screen.width - SCREEN_BOUNDS) 
		    //and if the camera hasn't traveled too far in the direction that they are trying to move from here
		    && gameObject.transform.position.x < MAX_SCREEN_X) {
			//move the camera on its x axis
			transform.Translate (Vector3.right * speedX * Time.deltaTime, Space.World);
		}

		//if mouse position in within the bounds set by the class variables
		if (Input.mousePosition.x < SCREEN_BOUNDS
		    //and if the camera hasn't traveled too far in the direction that they are trying to move from here
		    && gameObject.transform.position.x > (-1 * (MAX_SCREEN_X / 15)))
		{
			// Right and left panning move along world x, between -(150 / 15) = -10 (integer
			// division) and 150.
			transform.Translate (Vector3.left * speedX * Time.deltaTime, Space.World);
		}

		//if mouse position in within the bounds set by the class variables
		if (Input.mousePosition.y > (Screen.height - SCREEN_BOUNDS)
		    //and if the camera hasn't traveled too far in the direction that they are trying to move from here
		    && gameObject.transform.position.z < MAX_SCREEN_Y)
		{
			// Forward and back panning move along world z, between -(100 / 10) = -10 and 100.
			transform.Translate (Vector3.forward * speedY * Time.deltaTime, Space.World);
		}

		//if mouse position in within the bounds set by the class variables
		if (Input.mousePosition.y < SCREEN_BOUNDS
		    //and if the camera hasn't traveled too far in the direction that they are trying to move from here
		    && gameObject.transform.position.z > -1 * (MAX_SCREEN_Y / 10))
		{
			transform.Translate (Vector3.back * speedY * Time.deltaTime, Space.World);
		}
								
		//if the mouse is scrolling up
		if (Input.GetAxis ("Mouse ScrollWheel") > 0.1)
		{
			//zoom the camera toward the ground
			if (MAX_SCROLL_IN < transform.GetChild(0).transform.position.y)
			{
				// The zoom acts on the first child, which must exist, and moves it along its own
				// forward axis. Scroll-up must exceed 0.1 before it zooms in, and zooming in stops
				// once the child's height reaches 35.
				transform.GetChild (0).transform.Translate (Vector3.forward * Input.GetAxis ("Mouse ScrollWheel") * 250 * Time.deltaTime);
			}
		}
		//zoom the camera away from the ground
		else if (Input.GetAxis ("Mouse ScrollWheel") < -0.1)
		{
			if (transform.GetChild(0).transform.position.y < MAX_SCROLL_OUT)
			{
				// The scroll value is negative here, so translating forward moves the child
				// backward. Zooming out stops once its height reaches 70.
				transform.GetChild (0).transform.Translate (Vector3.forward * Input.GetAxis ("Mouse ScrollWheel") * 250 * Time.deltaTime);
			}
		}
	}
}
