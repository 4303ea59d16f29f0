/*
 * Draws one of three full-screen loading pictures at random and cycles through them. Each picture
 * holds for 5 seconds, fades out, is swapped for a new random pick, then fades back in. Update
 * counts hold time only while neither fade flag is set, and OnGUI draws the current picture at
 * guiAlpha. Once the public doneLoading flag is set, Update destroys the game object carrying this
 * camera.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	public GUISkin loadingSkin;

	int randomPic;

	bool firstTime;
	bool fadeIn;
	bool fadeOut;

	float guiAlpha;
	float curTime;

	int timeLimit;

	public bool doneLoading;
	// Use this for initialization
	void Start () {
		// The integer overload excludes its upper bound, so the pick is 0, 1 or 2.
		randomPic = Random.Range(0,3);
		randomPic = Random.Range(0,3);
		firstTime = true;
		fadeIn = false;
		fadeOut = false;
		guiAlpha = 1.0f;
		curTime = 0;

		timeLimit = 5;
		doneLoading = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!fadeIn && !fadeOut)
		{
			if(curTime >= timeLimit)
			{
				fadeOut = true;
				Fade();
			}
			else
			{
				curTime+=Time.deltaTime;
			}
		}
		else
		{
			// The hold timer stays at 0 during a fade, so the next hold starts fresh.
			curTime = 0f;
			Fade();
		}
		if(doneLoading)
			DestroyImmediate(GetComponent<Camera>().gameObject);
	}
	
	void OnGUI(){

        GUI.skin = loadingSkin;
		GUI.BeginGroup(new Rect(0,0, Screen.width, Screen.height), "", "Main");

		if(randomPic == 0)
		{
			GUI.color = new Color(1,1,1,guiAlpha);
			GUI.Box(new Rect(0,0,Screen.width,Screen.height), "", "Truck");
		}
		else if(randomPic == 1)
		{
			GUI.color = new Color(1,1,1,guiAlpha);
			GUI.Box(new Rect(0,0,Screen.width,Screen.height), "", "Town");
		}
		else if(randomPic == 2)
		{
			GUI.color = new Color(1,1,1,guiAlpha);
			GUI.Box(new Rect(0,0,Screen.width,Screen.height), "", "House");
		}
		GUI.EndGroup();
	}
	private void Fade(){

		if(fadeIn)
		{
			// Lerp eases toward the target and never quite reaches it, so at 0.9 the fade ends and
			// alpha snaps to 1.
			guiAlpha = Mathf.Lerp( guiAlpha, 1.0f, 0.5f*Time.deltaTime);
			if (guiAlpha >= 0.9) {
				fadeIn = false;		
				guiAlpha = 1.0f;
			}
		}
		else
		{
			guiAlpha = Mathf.Lerp( guiAlpha, 0f, 0.5f*Time.deltaTime);
			// Below 0.09 alpha snaps to 0, and the new picture is chosen while it is invisible.
			if (guiAlpha <= 0.09) {
				guiAlpha = 0.0f;
				fadeIn = true;
				fadeOut = false;
				randomPic = Random.Range(0,3);
			}
		}
	}
}
