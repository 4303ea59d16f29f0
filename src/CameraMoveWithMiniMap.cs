/*
 * Pans this object over the ground with W, A, S and D and zooms its first child with the mouse
 * wheel, all in LateUpdate. Start must run first, since it sets the pan speed from the screen
 * width and both axes share that value. Each pan key moves only while the object's x or z is still
 * inside a fixed box. Zoom moves only while the child's world height is inside a fixed band.
 */
using UnityEngine;

public class CameraMoveWithMiniMap : MonoBehaviour {

    //Screen Constants
    const int MAX_SCROLL_OUT = 50;
    const int MAX_SCROLL_IN = 10;
    const int SCREEN_BOUNDS = 50;
    const float SPEED_MODIFIER = .5f;
    const int DEFAULT_SPEED = 75;
    const int MAX_SCREEN_X = 57;
    const int MAX_SCREEN_Y = 92;
    const int WINDOW_HEIGHT = 768;
    const int WINDOW_WIDTH = 1024;
    private Rect screenRect;
    private float speedX = 0;
    private float speedY = 0;
    private int windowHeight;
    private int windowWidth;
	
	void Start () {
        windowHeight = Screen.height-2;
        windowWidth = Screen.width-2;
        screenRect = new Rect(0, 0, Screen.width, Screen.height);
        // Speed is set once, from the window width against 1024: on a 1024-wide screen this is
        // 75 * 0.5 * 1022 / 1024, about 37.4 units per second.
        speedX = (DEFAULT_SPEED * SPEED_MODIFIER) * ((float)windowWidth / WINDOW_WIDTH);
        speedY = speedX;
	}
	
	void OnGUI () {
	
	}
	
	void LateUpdate () {
        if (Input.GetKey(KeyCode.D))
        {
            Vector3 pos = gameObject.transform.position;
            // The bound is tested before the move, so the last step can carry x a little past 57.
            // The other three edges behave the same way.
            if (pos.x < MAX_SCREEN_X)
            {
                this.transform.Translate(Vector3.right * speedX * Time.deltaTime);
            }
        }
        if (Input.GetKey(KeyCode.A))
        {
            Vector3 pos = gameObject.transform.position;
            if (pos.x > 0)
            {
                this.transform.Translate(Vector3.left * speedX * Time.deltaTime);
            }
        }
        if (Input.GetKey(KeyCode.W))
        {
            Vector3 pos = gameObject.transform.position;
            if (pos.z < MAX_SCREEN_Y)
            {
                this.transform.Translate(Vector3.forward * speedY * Time.deltaTime);
            }
        }
        if (Input.GetKey(KeyCode.S))
        {
            Vector3 pos = gameObject.transform.position;
            // The near edge on z is 14, not 0 as on x.
            if (pos.z > 14)
            {
                this.transform.Translate(Vector3.back * speedY * Time.deltaTime);
            }
        }
        // Wheel readings between -0.1 and 0.1 are ignored. The step is the reading times 1000 per
        // second: a reading of 0.2 over a 0.02 second frame moves the child 4 units along its own
        // forward axis.
        if (Input.GetAxis("Mouse ScrollWheel") > .1)
        {
            Vector3 pos = this.transform.GetChild(0).transform.position;
            // Zooming in stops once the child's world height is no longer above 10.
            if (pos.y > MAX_SCROLL_IN)
            {
                this.transform.GetChild(0).transform.Translate(Vector3.forward * Input.GetAxis("Mouse ScrollWheel")*1000 * Time.deltaTime);
            }
        }
        else if (Input.GetAxis("Mouse ScrollWheel") < -.1)
        {
            // Zooming out reuses the forward translate with a negative reading, so the child backs
            // away until its height reaches 50.
            if (this.transform.GetChild(0).transform.position.y < SCREEN_BOUNDS)
            {
                this.transform.GetChild(0).transform.Translate(Vector3.forward * Input.GetAxis("Mouse ScrollWheel")*1000 * Time.deltaTime);
            }
        }
	}
}
