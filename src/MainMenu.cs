using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	public GUISkin menuSkin;
	
	//position constants for camera placement in each menu option
	private Vector3 mainPos;
	private Vector3 joinPos;
	private Vector3 createPos;
	private Vector3 instructPos;
	private Vector3 optionsPos;
	private Vector3 creditsPos;	
	
	//rotation constants for quaternions in each menu option
	private Quaternion mainRotation;
	private Quaternion joinRotation;
	private Quaternion createRotation;
	private Quaternion instructionsRotation;
	private Quaternion optionsRotation;
	private Quaternion creditsRotation;
	
	//booleans to determine whether or not the main menu is set to server or client, in the create or join pages, respectively
	bool isServer;
	bool create;
	bool join;
	bool options;
	bool instructions;
	bool credits;
	
	public GameObject ipPort;
	
	/*text vars for server, including an option between random starting units or no units at all, as well as the type of resources
	based on elements*/
	string compIP;
	string portNum;
	string Password;
	string resourcesAmount;
	int numStartingUnits;
	
	//current screen width for positioning textfields as well as evaluating if the screen has changed
	int screenWidth;
	int screenHeight;
	
	//positions and dimensions for all text fields in the two screens
	float createIpX;
	float createIPY;
	float ipWidth;
	float ipHeight;
	
	float createPortX;
	float createPortY;
	float portWidth;
	float portHeight;
	
	float createPWX;
	float createPWY;
	float pwWidth;
	float pwHeight;
	
	float joinIPX;
	float joinIPY;
	
	float joinPortX;
	float joinPortY;
	
	float joinPWX;
	float joinPWY;
	
	//dimensions for instruction backgrounds
	float infoX;
	float infoY;
	float infoHeight;
	float infoWidth;
	
	//positions for all hover labels on instructions
	float leftX;
	float uniqueX;
	float rightX;
	float resourceX;
	float hexX;
	float topY;
	float midY;
	float botY;
	
	//dimension of the borders that hover over the information
	float borderHeight;
	float topWidth;
	float uniqueWidth;
	float rosterWidth;
	float resourceWidth;
	float hexWidth;
	
	//position for information popups
	float popupX;
	float popupY;
	
	//position for popups
	float popupWidth;
	float popupHeight;
	
	//game object for the rendered roster member
	GameObject tribeMember;
	bool guyLoaded;
	
	//dimension for the rotation buttons in the roster pages
	float rotateX;
	float rotateY;
	float rotateWidth;
	float rotateHeight;
	
	float rotateRX;
	
	//volume of the audio in the game
	float masterVolume;
	float musicVolume;
	float sFXVolume;
	
	//position and rotation constants for the sliders in the options menu
	float masterX;
	float masterY;
	float musicX;
	float musicY;
	float sFXX;
	float sFXY;
	float masterRot;
	float musicRot;
	float sFXRot;
	
	//dimension of the sliders
	float sliderWidth;
	float sliderHeight;
	
	//adjusting amount of text size based on the number of text boxes that are active in the display screen
	float curHeight;
	
	//dimensions and boolean toggled for the resolution button
	Vector2 scrollPos;
	bool screenRes;
	float screenResX;
	float screenResY;
	float screenResWidth;
	float screenResHeight;
	float svX;
	float svY;
	float svWidth;
	float svHeight;
	float svSpace;
	
	//screen adjustment for the roster page
	public int X;
	public int Y;
	public int Width;
	public int Height;
	
	//angles for rotation for labels
	public float rotAngle;
	float ipRotAngle;
	float portRotAngle;
	float pwRotAngel;
	
	//index number for roster member
	int index;
	
	//for locking other guis when animating
	bool animating;
	
	//boolen for back on roster
	bool back;
	
	//boolean for fullscreen
	bool fullScreen;
	
	// Use this for initialization
	void Start () {
		
		mainPos = new Vector3(3.078852f, 2.610454f, -15.572f);
		mainRotation = new Quaternion(0.0f,-0.2f,0.0f,1.0f);
		
		createPos = new Vector3(-0.6994479f, 2.187416f, -1.363245f);
		createRotation = new Quaternion(-0.04913019f, -0.2351318f, 0.0119014f, 0.9706481f);
		
		joinPos = new Vector3(0.2261526f, 1.954621f, -1.330561f);
		joinRotation = new Quaternion(-0.08305164f, 0.2583662f, 0.04210231f, 0.9615492f);
		
		instructPos = new Vector3(-9.377508f, 0.20539f, -9.379052f);
		instructionsRotation = new Quaternion(-0.2155129f, -0.06046843f,-0.007480596f, 0.9745983f);
		
		optionsPos = new Vector3(-2.55438f, 0.191555f, -14.8944f);
		optionsRotation = new Quaternion(-0.06008895f, -0.4507715f, -0.03043091f, 0.8900946f);
		
		creditsPos = new Vector3(3.078852f, 2.610454f, -15.572f);
		creditsRotation = new Quaternion(0.319761f, 0.2542907f, 0.08621626f, -0.9086562f);
		
		numStartingUnits = 3;
		resourcesAmount = "None";
		portNum = "25005";
		
		//set game to client by default
		isServer = false;
		
		//create and join values set to false in the start
		create = false;
		join = false;
		options = false;
		instructions = false;
		credits = false;
		
		animating = false;
		
		//other boolean values set by default
		back = false;
		
		fullScreen = false;
		
		//default value to false for resolution buttons
		screenRes = false;
		
		//get the current screen width for positioning of menu items
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		//text fields default to nothing
		Password = string.Empty;
		
		//set default volume levels for the options
		masterVolume = 100.0f;
		musicVolume = 100.0f;
		sFXVolume = 100.0f;
		//set initial position of the camera and update the positions of the menu option boxes in the game world
		ChangeCameraPos();
		OnWindowChange();
	}
	
	void Update(){
		if(screenWidth != Screen.width || screenHeight != Screen.height){
			screenWidth = Screen.width;
			screenHeight = Screen.height;
			OnWindowChange();
		}
		// Each arrival branch runs on every frame once its clip has stopped and its flag is still
		// set, so the camera keeps snapping to the page pose and the tag lookups repeat until Back
		// clears the flag. Order matters only if two flags were set at once; Back clears one flag
		// at a time.
		if(!animation.IsPlaying("ToCreateGame") && create){
			 ChangeCameraPos();
			// The host address is read on arrival at the create page, not when the button is
			// pressed, so it is shown only after the camera move ends.
			compIP = Network.player.ipAddress;
			
			GameObject[] fadeOutObjects = GameObject.FindGameObjectsWithTag("Main");
			// Renderers are toggled by tag, so every object on a page must carry that page's tag
			// to be hidden or shown.
			foreach(GameObject objects in fadeOutObjects){
				objects.transform.renderer.enabled = false;
			}
			fadeOutObjects = GameObject.FindGameObjectsWithTag("Create");
			foreach(GameObject objects in fadeOutObjects){
				objects.transform.renderer.enabled = true;
			}
			animating = false;
		}
		else if(!animation.IsPlaying("To Join Game") && join){
			 ChangeCameraPos();
			GameObject[] fadeOutObjects = GameObject.FindGameObjectsWithTag("Main");
			foreach(GameObject objects in fadeOutObjects){
				objects.transform.renderer.enabled = false;
			}
			fadeOutObjects = GameObject.FindGameObjectsWithTag("Join");
			foreach(GameObject objects in fadeOutObjects){
				objects.transform.renderer.enabled = true;
			}
			animating = false;
		}
		else if(!animation.IsPlaying("ToInstructions") && instructions){
			 ChangeCameraPos();
			GameObject[] fadeOutObjects = GameObject.FindGameObjectsWithTag("Main");
			foreach(GameObject objects in fadeOutObjects){
				objects.transform.renderer.enabled = false;
			}
			fadeOutObjects = GameObject.FindGameObjectsWithTag("Info");
			foreach(GameObject objects in fadeOutObjects){
				objects.transform.renderer.enabled = true;
			}
			animating = false;
		}
		else if(!animation.IsPlaying("ToOptions") && options){
			 ChangeCameraPos();
			GameObject[] fadeOutObjects = GameObject.FindGameObjectsWithTag("Main");
			foreach(GameObject objects in fadeOutObjects){
				objects.transform.renderer.enabled = false;
			}
			fadeOutObjects = GameObject.FindGameObjectsWithTag("Options");
			foreach(GameObject objects in fadeOutObjects){
				objects.transform.renderer.enabled = true;
			}
			animating = false;
		}
		else if(!animation.IsPlaying("ToCredits") && credits){
			 ChangeCameraPos();
			GameObject[] fadeOutObjects = GameObject.FindGameObjectsWithTag("Main");
			foreach(GameObject objects in fadeOutObjects){
				objects.transform.renderer.enabled = false;
			}
			fadeOutObjects = GameObject.FindGameObjectsWithTag("Credits");
			foreach(GameObject objects in fadeOutObjects){
				objects.transform.renderer.enabled = true;
			}
			animating = false;
		}
		else if(!animation.IsPlaying ("ToCreateGame") || !animation.IsPlaying ("To Join Game") || !animation.IsPlaying ("ToInstructions") || !animation.IsPlaying ("ToOptions") || !animation.IsPlaying ("ToCredits")){
			if(back){
				GameObject[] fadeInObjects = GameObject.FindGameObjectsWithTag("Main");
				foreach(GameObject objects in fadeInObjects){
					objects.transform.renderer.enabled = true;
				}
				back = false;
			}		
		}
		// The marker is looked up by name every frame. A scene object named "Marker" with a
		// renderer must exist, or this throws.
		if(options && fullScreen){
			GameObject markOn = GameObject.Find("Marker");
			markOn.transform.renderer.enabled = true;
		}
		else{
			GameObject markOn = GameObject.Find("Marker");
			markOn.transform.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Every GUI rectangle is a fixed fraction of the current window size, so the layout scales
	/// with resolution. For example, at 1920 x 1080, createIpX is 1920 * 0.4894785, about 939.8 px,
	/// and ipHeight is 1080 * 0.03676471, about 39.7 px. Update calls this again whenever the
	/// window size changes.
	/// </summary>
	void OnWindowChange(){
		//info for the create server screen
		createIpX = screenWidth * 0.4894785f;
		createIPY = screenHeight * 0.4448529f;
		ipWidth = screenWidth * 0.08966148f;
		ipHeight = screenHeight * 0.03676471f;
		
		createPortX = screenWidth * 0.4803294f;
		createPortY = screenHeight * 0.53125f;
		portWidth = screenWidth * 0.03842635f;
		// The port and password fields share the IP field height, so the three boxes line up.
		portHeight = ipHeight;
		
		createPWX = createPortX;
		createPWY = screenHeight * 0.6047794f;
		pwWidth = screenWidth * 0.09149131f;
		pwHeight = ipHeight;
		
		//info for the join a server screen
		joinIPX = screenWidth * 0.4958829f;
		joinIPY = screenHeight * 0.3860294f;
		
		joinPortX = screenWidth * 0.4858188f;
		joinPortY = screenHeight * 0.5147059f;
		
		joinPWX = screenWidth * 0.5105215f;
		joinPWY = screenHeight * 0.6158088f;
		
		//dimensions for instruction backgrounds
		infoX = screenWidth * 0.08678881f;
		infoY = screenHeight * 0.1268116f;
		infoWidth = screenWidth * 0.8653846f;
		infoHeight = screenHeight * 0.8333333f;
		
		//positions for all hover labels on instructions
		leftX = screenWidth * 0.04070981f;
		uniqueX = screenWidth * 0.03549061f;
		rightX = screenWidth * 0.6471816f;
		resourceX = screenWidth * 0.7077245f;
		hexX = screenWidth * 0.5803758f;
		topY = screenHeight * 0.1594203f;
		midY = screenHeight * 0.3623188f;
		botY = screenHeight * 0.5688406f;
		
		//dimension of the borders that hover over the information
		topWidth = screenWidth * 0.3131524f;
		uniqueWidth = screenWidth * 0.3204593f;
		rosterWidth = screenWidth * 0.4853862f;
		resourceWidth = screenWidth * 0.2505219f;
		hexWidth = screenWidth * 0.3820459f;
		borderHeight = screenHeight * 0.2264493f;
		
		//position for information popups
		popupX = screenWidth * 0.1336117f;
		popupY = screenHeight * 0.041666668f;
		
		//position for popups
		popupWidth = screenWidth * 0.7338204f;
		// Popups are as tall as the whole screen and are drawn at -popupY, so they start slightly
		// above the top edge.
		popupHeight = screenHeight;
		
		//dimension for the rotation buttons in the roster pages
		rotateX = screenWidth * 0.0741127f;
		rotateRX = screenWidth * 0.3851775f;
		rotateY = screenHeight * 0.6539855f;
		rotateWidth = screenWidth * 0.06367432f;
		rotateHeight = screenHeight * 0.1286232f;
		
		//position for all sliders
		masterX = screenWidth * 0.4478079f;
		masterY = screenHeight * 0.4873188f;
		musicX = screenWidth * 0.4530271f;
		musicY = screenHeight * 0.5978261f;
		sFXX = screenWidth * 0.4592902f;
		sFXY = screenHeight * 0.7137681f;
		
		//dimension of the sliders
		sliderWidth = screenWidth * 0.1169102f;
		sliderHeight = screenHeight * 0.01811594f;
		
		screenResX = screenWidth * 0.5985401f;
		screenResY = screenHeight * 0.5652174f;
		
		screenResWidth = screenWidth * 0.1001043f;
		screenResHeight = screenHeight * 0.04891304f;
		
		svX = screenWidth * 0.6131387f;
		svY = screenHeight * 0.615942f;
		svWidth = screenWidth * 0.1042753f;
		svHeight = screenHeight * 0.1449275f;
	}
	
	/// <summary>
	/// Snaps the camera straight to a page pose. Because flags are checked in order, create wins
	/// over join, and so on; with no flag set, the camera goes to the main pose. Callers clear a
	/// flag before calling this to return to main.
	/// </summary>
	void ChangeCameraPos(){
		//set the camera position and rotation by checking the state of the booleans to determine if the values should correlate with the 
		//specified menu instance. If none of the booleans is true, then it will revert back to the main page instance
		if(create){
			this.transform.position = createPos;
			this.transform.rotation = createRotation;
		}
		else if(join){
			this.transform.position = joinPos;
			this.transform.rotation = joinRotation;
		}
		else if(instructions){
			this.transform.position = instructPos;
			this.transform.rotation = instructionsRotation;
		}
		else if(credits){
			this.transform.position = creditsPos;
			this.transform.rotation = creditsRotation;
		}
		else if(options){
			this.transform.position = optionsPos;
			this.transform.rotation = optionsRotation;
		}
		else{
			this.transform.position = mainPos;
			this.transform.rotation = mainRotation;
		}
	}
	
	//method for the create server button
	void Create(){
		
		HideMain();
		
		//iterate through the animations for create server
		animation["ToCreateGame"].normalizedTime = 0.0f;
		animation["ToCreateGame"].speed = 1.0f;
		animation.Play("ToCreateGame");
		
		//lock all other guis
		animating = true;
		
		//set the create server boolean to true
		create = true;
	}
	
	//the method that is invoked when the user presses the Create Server button
	void CreateGame(){
		
		isServer = true;
		//load the ip Port Object from script and set the text and state values on the game server window so that it will not be destroyed
		//after the level loads
		ipPort.transform.GetComponent<IPPort>().SetIp(compIP);
		ipPort.transform.GetComponent<IPPort>().SetPort(portNum);
		ipPort.transform.GetComponent<IPPort>().SetServer(isServer);
		ipPort.transform.GetComponent<IPPort>().SetStartingUnits(numStartingUnits);
		ipPort.transform.GetComponent<IPPort>().SetResources(resourcesAmount);
		ipPort.transform.GetComponent<IPPort>().SetPassword(Password);
		DontDestroyOnLoad(ipPort);
		
		//load the testlevel which is the main game level
		Application.LoadLevel(1);
	}
	
	//the join server button
	void Join(){
		HideMain();
		//calls the animation to fade camera in the join menu screen of the game
		join = true;
		//sets the animating boolean to true which locks all other gui's from showing while the animation plays
		animating = true;
		//sets the ip textField to nothing
		compIP = string.Empty;
		//animation sequences loads the join menu
		animation["To Join Game"].normalizedTime = 0.0f;
		animation["To Join Game"].speed = 1.0f;
		animation.Play("To Join Game");
	}
	
		//the method that is invoked when the user presses the Join Server button
	void JoinGame(){
		isServer = false;
		//load the ip Port Object from script and set the text and state values on the game server window so that it will not be destroyed
		//after the level loads
		ipPort.transform.GetComponent<IPPort>().SetIp(compIP);
		ipPort.transform.GetComponent<IPPort>().SetPort(portNum);
		ipPort.transform.GetComponent<IPPort>().SetServer(isServer);
		ipPort.transform.GetComponent<IPPort>().SetPassword(Password);
		DontDestroyOnLoad(ipPort);
		
		//load the testlevel which is the main game level
		Application.LoadLevel(1);
	}
	
	void Options(){
		HideMain();
		//calls the to options animation to focus camera on the options area
		options = true;
		//locks all other gui's while the animation plays
		animating = true;
		//play the animation of the camera panning to the options area
		animation["ToOptions"].normalizedTime = 0.0f;
		animation["ToOptions"].speed = 1.0f;
		animation.Play("ToOptions");
	}
	
	//sets of methods for switching to another game menu page
	void Instructions(){
		HideMain();
		//calls the to instructions animation to focus camera on the instruction text area
		instructions = true;
		//locks all other gui's while the animation plays
		animating = true;
		//play the animation of the camera panning to text area
		animation["ToInstructions"].normalizedTime = 0.0f;
		animation["ToInstructions"].speed = 1.0f;
		animation.Play("ToInstructions");
	}
	
	void Exit(){
		Application.Quit();
	}
	
	void Credits(){
		HideMain();
		credits = true;
		animating = true;
		animation["ToCredits"].normalizedTime = 0.0f;
		animation["ToCredits"].speed = 1.0f;
		animation.Play("ToCredits");
	}
	
	//method to transition back to the main menu item, fading the camera out and toggling off the item tags
	void Back(){
		
		if(create){
			create = false;
			back = true;
			animation["ToCreateGame"].normalizedTime = 1.0f;
			animation["ToCreateGame"].speed = -1.0f;
			animation.Play("ToCreateGame");
			GameObject[] fadeOutObjects = GameObject.FindGameObjectsWithTag("Create");
			foreach(GameObject objects in fadeOutObjects){
				objects.transform.renderer.enabled = false;
			}
			ChangeCameraPos();
		}
		else if(join){
			join = false;
			back = true;
			animation["To Join Game"].normalizedTime = 1.0f;
			animation["To Join Game"].speed = -1.0f;
			animation.Play("To Join Game");
			GameObject[] fadeOutObjects = GameObject.FindGameObjectsWithTag("Join");
			foreach(GameObject objects in fadeOutObjects){
				objects.transform.renderer.enabled = false;
			}
			ChangeCameraPos();
		}
		else if(instructions){
			instructions = false;
			back = true;
			animation["ToInstructions"].normalizedTime = 1.0f;
			animation["ToInstructions"].speed = -1.0f;
			animation.Play("ToInstructions");
			// Leaving instructions resets to page 0 and destroys any spawned unit model, so the
			// next visit starts clean.
			index = 0;
			if(guyLoaded){
				GameObject.Destroy(tribeMember);
				guyLoaded = false;
			}
			GameObject[] fadeOutObjects = GameObject.FindGameObjectsWithTag("Info");
			foreach(GameObject objects in fadeOutObjects){
				objects.transform.renderer.enabled = false;
			}
			ChangeCameraPos();
		}
		
		else if(options){
			options = false;
			back = true;
			animation["ToOptions"].normalizedTime = 1.0f;
			animation["ToOptions"].speed = -1.0f;
			animation.Play("ToOptions");
			GameObject[] fadeOutObjects = GameObject.FindGameObjectsWithTag("Options");
			foreach(GameObject objects in fadeOutObjects){
				objects.transform.renderer.enabled = false;
			}
			ChangeCameraPos();
		}
		else{
			credits = false;
			back = true;
			animation["ToCredits"].normalizedTime = 1.0f;
			animation["ToCredits"].speed = -1.0f;
			animation.Play("ToCredits");
			GameObject[] fadeOutObjects = GameObject.FindGameObjectsWithTag("Credits");
			foreach(GameObject objects in fadeOutObjects){
				objects.transform.renderer.enabled = false;
			}
			ChangeCameraPos();
		}
		// Main is shown here at once; Update shows it again when the back flag is set.
		GameObject[] fadeInObjects = GameObject.FindGameObjectsWithTag("Main");
		foreach(GameObject objects in fadeInObjects){
			objects.transform.renderer.enabled = true;
		}
	}
	
	//GUI methods invoked via button presses in the menu
	void OnGUI(){
		
		//load the GUI skin used by the menu pages
		GUI.skin = menuSkin;
		
		//create server menu page is being invoked, show the server GUI
		if(create && !animating){
			ipRotAngle = -5.81f;
			portRotAngle = 2.11f;
			pwRotAngel = 2.37f;
			
			Vector2 pivotPoint = new Vector2(createIpX + (ipWidth / 2), createIPY + (ipHeight / 2));
        	// RotateAroundPivot multiplies into GUI.matrix, and nothing resets the matrix between
        	// fields here. Each angle therefore adds to the earlier ones within this OnGUI call,
        	// rather than being an absolute tilt.
        	GUIUtility.RotateAroundPivot (ipRotAngle, pivotPoint);
			// The host address and port are drawn as labels in the text field style, so they look
			// like inputs but cannot be edited. Only the password can be typed.
			GUI.Label(new Rect(createIpX,createIPY,ipWidth,ipHeight), compIP, "textfield");
			
			pivotPoint = new Vector2(createPortX + (portWidth / 2), createPortY + (portHeight / 2));
        	GUIUtility.RotateAroundPivot (portRotAngle, pivotPoint);
			GUI.Label(new Rect(createPortX, createPortY, portWidth, portHeight), portNum, "textfield");
			
			pivotPoint = new Vector2(createPWX + (pwWidth / 2), createPWY + (pwHeight / 2));
        	GUIUtility.RotateAroundPivot (pwRotAngel, pivotPoint);
			Password = GUI.TextField(new Rect(createPWX,createPWY,pwWidth,pwHeight), Password, "textfield");
		}
		
		//join server menu page is being invoked, show the join menu fields
		if(join && !animating){
			ipRotAngle = 5.74f;
			portRotAngle = -2.83f;
			pwRotAngel = -2.16f;
			
			Vector2 pivotPoint = new Vector2(joinIPX + (ipWidth / 2), joinIPY + (ipHeight / 2));
        	GUIUtility.RotateAroundPivot (ipRotAngle, pivotPoint);
			compIP = GUI.TextField(new Rect(joinIPX,joinIPY,ipWidth,ipHeight), compIP, "textfield");
			
			pivotPoint = new Vector2(joinPortX + (portWidth / 2), joinPortY + (portHeight / 2));
        	GUIUtility.RotateAroundPivot (portRotAngle, pivotPoint);
			GUI.Label(new Rect(joinPortX, joinPortY, portWidth, portHeight), portNum, "textfield");
			
			pivotPoint = new Vector2(joinPWX + (pwWidth / 2), joinPWY + (pwHeight / 2));
        	GUIUtility.RotateAroundPivot (pwRotAngel, pivotPoint);
			Password = GUI.TextField(new Rect(joinPWX,joinPWY,pwWidth,pwHeight), Password, "textfield");
		}
		
		if(options && !animating){
			Vector2 pivotPoint = new Vector2(masterX + (sliderWidth / 2), masterY + (sliderHeight / 2));
        	GUIUtility.RotateAroundPivot (4.22f, pivotPoint);
			// With left value 100 and right value 0, the slider's left end is full volume and its
			// right end is silent.
			masterVolume = GUI.HorizontalSlider(new Rect(masterX, masterY, sliderWidth, sliderHeight), masterVolume, 100.0f, 0.0f);
			
			pivotPoint = new Vector2(musicX + (sliderWidth / 2), musicY + (sliderHeight / 2));
        	GUIUtility.RotateAroundPivot (-1.89f, pivotPoint);
			musicVolume = GUI.HorizontalSlider(new Rect(musicX, musicY, sliderWidth, sliderHeight), musicVolume, 100.0f, 0.0f);
			
			pivotPoint = new Vector2(sFXX + (sliderWidth / 2), sFXY + (sliderHeight / 2));
        	GUIUtility.RotateAroundPivot (-1.7f, pivotPoint);
			sFXVolume = GUI.HorizontalSlider(new Rect(sFXX, sFXY, sliderWidth, sliderHeight), sFXVolume, 100.0f, 0.0f);
			
			pivotPoint = new Vector2(screenResX + (screenResWidth / 2), screenResY + (screenResHeight / 2));
        	// A zero rotation keeps the accumulated tilt of the sliders for the resolution button.
        	GUIUtility.RotateAroundPivot (0.0f, pivotPoint);
			if(GUI.Button(new Rect(screenResX, screenResY, screenResWidth, screenResHeight), Screen.width + " x " + Screen.height, "button")){
				if(screenRes){
					screenRes = false;
				}
				else{
					screenRes = true;
				}
			}
			
			if(screenRes){
				pivotPoint = new Vector2(svX + (svWidth / 2), svY + (svHeight / 2));
        		GUIUtility.RotateAroundPivot (-1.4f, pivotPoint);
				// The content height of 260 fits thirteen entries spaced 20 px apart, from y = 0
				// to y = 240, plus one row. Entry spacing is in fixed pixels and does not scale
				// with the window, unlike the outer rectangle.
				scrollPos = GUI.BeginScrollView(new Rect(svX, svY, svWidth, svHeight), scrollPos, new Rect(0, 0, svWidth, 260.0f), screenRes, screenRes);
				
				if(GUI.Button(new Rect(0,0, screenResWidth, screenResHeight),"1920 x 1080", "label")){
					// Choosing an entry keeps the current full screen choice and closes the list.
					Screen.SetResolution(1920,1080,fullScreen);
					screenRes = false;
				}
				if(GUI.Button(new Rect(0,20, screenResWidth, screenResHeight),"1680 x 1050", "label")){
					Screen.SetResolution(1680,1050,fullScreen);
					screenRes = false;
				}
				if(GUI.Button(new Rect(0,40, screenResWidth, screenResHeight),"1600 x 1200", "label")){
					Screen.SetResolution(1600,1200,fullScreen);
					screenRes = false;
				}
				if(GUI.Button(new Rect(0,60, screenResWidth, screenResHeight),"1600 x 900", "label")){
					Screen.SetResolution(1600,900,fullScreen);
					screenRes = false;
				}
				if(GUI.Button(new Rect(0,80, screenResWidth, screenResHeight),"1440 x 900", "label")){
					Screen.SetResolution(1440,900,fullScreen);
					screenRes = false;
				}
				if(GUI.Button(new Rect(0,100, screenResWidth, screenResHeight),"1366 x 768", "label")){
					Screen.SetResolution(1366,768,fullScreen);
					screenRes = false;
				}
				if(GUI.Button(new Rect(0,120, screenResWidth, screenResHeight),"1360 x 1024", "label")){
					Screen.SetResolution(1360,1024,fullScreen);
					screenRes = false;
				}
				if(GUI.Button(new Rect(0,140, screenResWidth, screenResHeight),"1360 x 768", "label")){
					Screen.SetResolution(1360,768,fullScreen);
					screenRes = false;
				}
				if(GUI.Button(new Rect(0,160, screenResWidth, screenResHeight),"1280 x 1024", "label")){
					Screen.SetResolution(1280,1024,fullScreen);
					screenRes = false;
				}
				if(GUI.Button(new Rect(0,180, screenResWidth, screenResHeight),"1280 x 960", "label")){
					Screen.SetResolution(1280,960,fullScreen);
					screenRes = false;
				}
				if(GUI.Button(new Rect(0,200, screenResWidth, screenResHeight),"1280 x 800", "label")){
					Screen.SetResolution(1280,800,fullScreen);
					screenRes = false;
				}
				if(GUI.Button(new Rect(0,220, screenResWidth, screenResHeight),"1280 x 768", "label")){
					Screen.SetResolution(1280,768,fullScreen);
					screenRes = false;
				}
				if(GUI.Button(new Rect(0,240, screenResWidth, screenResHeight),"1280 x 720", "label")){
					Screen.SetResolution(1280,720,fullScreen);
					screenRes = false;
				}
				GUI.EndScrollView();
			}
		}
		
		//locks all gui's and show the instructions page when it is invoked
		//otherwise hide the instructions page and its gui's
		if(instructions && !animating){	
			// Pages 0 to 7 each draw a background box whose style is named after the page number.
			// Pages 2 to 7 also show one unit model each.
			switch (index){
				case 0:
					GUI.Box(new Rect(infoX,infoY/2,screenWidth - (infoX * 2), screenHeight - (infoY * 2)), string.Empty, "0");
				break;
				case 1:
					GUI.Box(new Rect(infoX,infoY/2,screenWidth - (infoX * 2), screenHeight - (infoY * 2)), string.Empty, "1");
					// These boxes draw no content; each one carries a tooltip string that the
					// switch below uses to pick the hover frame and popup. The tooltip text must
					// match the case labels exactly.
					GUI.Box(new Rect(leftX, topY, topWidth, borderHeight), new GUIContent(string.Empty, "Common Abilities"), "Left");
					GUI.Box(new Rect(leftX, midY, uniqueWidth, borderHeight), new GUIContent(string.Empty, "Unique Abilities"), "Left");
					GUI.Box(new Rect(uniqueX, botY, rosterWidth, borderHeight), new GUIContent(string.Empty, "Team Roster"), "Left");
					GUI.Box(new Rect(rightX, topY, topWidth, borderHeight), new GUIContent(string.Empty, "Class Items"), "Right");
					GUI.Box(new Rect(resourceX, midY, resourceWidth, borderHeight), new GUIContent(string.Empty, "Resources"), "Right");
					GUI.Box(new Rect(hexX, botY, hexWidth, borderHeight), new GUIContent(string.Empty, "Hexes"), "Right");
					break;	
				case 2:
					GUI.Box(new Rect(infoX,infoY/2,screenWidth - (infoX * 2), screenHeight - (infoY * 2)), string.Empty, "2");
					
					// The model is spawned only once per page visit; guyLoaded stops OnGUI, which
					// runs several times a frame, from spawning copies. Forward, Reverse and Back
					// destroy the model and clear the flag.
					if(!guyLoaded){
						tribeMember = (GameObject)Instantiate(Resources.Load("Scavenger"));
						tribeMember.transform.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
						tribeMember.transform.position = new Vector3(-11.19629f, 0.6630907f, -6.745998f);
						tribeMember.transform.localScale = new Vector3(1.031947f, 1.031947f, 1.031947f);
						tribeMember.transform.rotation = Quaternion.Euler(new Vector3(9.624782f, 144.811f, 353.2761f));
						// Find removes the first scene object with each name, which is meant to be
						// the spawned model's bars. Any other object with that name could be
						// picked instead.
						Destroy(GameObject.Find("Health"));
						Destroy(GameObject.Find("Stamina"));
						guyLoaded = true;
					}
					if(GUI.RepeatButton(new Rect(rotateX, rotateY, rotateWidth, rotateHeight), string.Empty, "LeftArrow")){
						// RepeatButton is true on each GUI pass while it is held. Scaling by
						// deltaTime gives about 100 degrees per second around world up.
						tribeMember.transform.Rotate(Vector3.up, 100.0f * Time.deltaTime, Space.World);
					}
					if(GUI.RepeatButton(new Rect(rotateRX, rotateY, rotateWidth, rotateHeight), string.Empty, "RightArrow")){
						tribeMember.transform.Rotate(Vector3.up, -100.0f * Time.deltaTime, Space.World);
					}
					break;	
				
				case 3:
					GUI.Box(new Rect(infoX,infoY/2,screenWidth - (infoX * 2), screenHeight - (infoY * 2)), string.Empty, "3");
					if(!guyLoaded){
						tribeMember = (GameObject)Instantiate(Resources.Load("Marauder"));
						tribeMember.transform.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
						tribeMember.transform.position = new Vector3(-11.19629f, 0.6630907f, -6.745998f);
						tribeMember.transform.localScale = new Vector3(1.031947f, 1.031947f, 1.031947f);
						tribeMember.transform.rotation = Quaternion.Euler(new Vector3(9.624782f, 144.811f, 353.2761f));
						Destroy(GameObject.Find("Health"));
						Destroy(GameObject.Find("Stamina"));
						guyLoaded = true;
					}
					if(GUI.RepeatButton(new Rect(rotateX, rotateY, rotateWidth, rotateHeight), string.Empty, "LeftArrow")){
						tribeMember.transform.Rotate(Vector3.up, 100.0f * Time.deltaTime, Space.World);
					}
					if(GUI.RepeatButton(new Rect(rotateRX, rotateY, rotateWidth, rotateHeight), string.Empty, "RightArrow")){
						tribeMember.transform.Rotate(Vector3.up, -100.0f * Time.deltaTime, Space.World);
					}
					break;
				
				case 4:
					GUI.Box(new Rect(infoX,infoY/2,screenWidth - (infoX * 2), screenHeight - (infoY * 2)), string.Empty, "4");
					if(!guyLoaded){
						tribeMember = (GameObject)Instantiate(Resources.Load("Punk"));
						tribeMember.transform.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
						tribeMember.transform.position = new Vector3(-11.19629f, 0.6630907f, -6.745998f);
						tribeMember.transform.localScale = new Vector3(1.031947f, 1.031947f, 1.031947f);
						tribeMember.transform.rotation = Quaternion.Euler(new Vector3(9.624782f, 144.811f, 353.2761f));
						Destroy(GameObject.Find("Health"));
						Destroy(GameObject.Find("Stamina"));
						guyLoaded = true;
					}
					if(GUI.RepeatButton(new Rect(rotateX, rotateY, rotateWidth, rotateHeight), string.Empty, "LeftArrow")){
						tribeMember.transform.Rotate(Vector3.up, 100.0f * Time.deltaTime, Space.World);
					}
					if(GUI.RepeatButton(new Rect(rotateRX, rotateY, rotateWidth, rotateHeight), string.Empty, "RightArrow")){
						tribeMember.transform.Rotate(Vector3.up, -100.0f * Time.deltaTime, Space.World);
					}
					break;
				case 5:
					GUI.Box(new Rect(infoX,infoY/2,screenWidth - (infoX * 2), screenHeight - (infoY * 2)), string.Empty, "5");
					if(!guyLoaded){
						tribeMember = (GameObject)Instantiate(Resources.Load("Bouncer"));
						tribeMember.transform.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
						tribeMember.transform.position = new Vector3(-11.19629f, 0.6630907f, -6.745998f);
						tribeMember.transform.localScale = new Vector3(1.031947f, 1.031947f, 1.031947f);
						tribeMember.transform.rotation = Quaternion.Euler(new Vector3(9.624782f, 144.811f, 353.2761f));
						Destroy(GameObject.Find("Health"));
						Destroy(GameObject.Find("Stamina"));
						guyLoaded = true;
					}
					if(GUI.RepeatButton(new Rect(rotateX, rotateY, rotateWidth, rotateHeight), string.Empty, "LeftArrow")){
						tribeMember.transform.Rotate(Vector3.up, 100.0f * Time.deltaTime, Space.World);
					}
					if(GUI.RepeatButton(new Rect(rotateRX, rotateY, rotateWidth, rotateHeight), string.Empty, "RightArrow")){
						tribeMember.transform.Rotate(Vector3.up, -100.0f * Time.deltaTime, Space.World);
					}
					break;
				
				case 6:
					GUI.Box(new Rect(infoX,infoY/2,screenWidth - (infoX * 2), screenHeight - (infoY * 2)), string.Empty, "6");
					if(!guyLoaded){
						tribeMember = (GameObject)Instantiate(Resources.Load("HotShot"));
						tribeMember.transform.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
						tribeMember.transform.position = new Vector3(-11.19629f, 0.6630907f, -6.745998f);
						tribeMember.transform.localScale = new Vector3(1.031947f, 1.031947f, 1.031947f);
						tribeMember.transform.rotation = Quaternion.Euler(new Vector3(9.624782f, 144.811f, 353.2761f));
						Destroy(GameObject.Find("Health"));
						Destroy(GameObject.Find("Stamina"));
						guyLoaded = true;
					}
					if(GUI.RepeatButton(new Rect(rotateX, rotateY, rotateWidth, rotateHeight), string.Empty, "LeftArrow")){
						tribeMember.transform.Rotate(Vector3.up, 100.0f * Time.deltaTime, Space.World);
					}
					if(GUI.RepeatButton(new Rect(rotateRX, rotateY, rotateWidth, rotateHeight), string.Empty, "RightArrow")){
						tribeMember.transform.Rotate(Vector3.up, -100.0f * Time.deltaTime, Space.World);
					}
					break;
				
				case 7:
					GUI.Box(new Rect(infoX,infoY/2,screenWidth - (infoX * 2), screenHeight - (infoY * 2)), string.Empty, "7");
					if(!guyLoaded){
						tribeMember = (GameObject)Instantiate(Resources.Load("Tinkerer"));
						tribeMember.transform.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
						tribeMember.transform.position = new Vector3(-11.19629f, 0.6630907f, -6.745998f);
						tribeMember.transform.localScale = new Vector3(1.031947f, 1.031947f, 1.031947f);
						tribeMember.transform.rotation = Quaternion.Euler(new Vector3(9.624782f, 144.811f, 353.2761f));
						Destroy(GameObject.Find("Health"));
						Destroy(GameObject.Find("Stamina"));
						guyLoaded = true;
					}
					if(GUI.RepeatButton(new Rect(rotateX, rotateY, rotateWidth, rotateHeight), string.Empty, "LeftArrow")){
						tribeMember.transform.Rotate(Vector3.up, 100.0f * Time.deltaTime, Space.World);
					}
					if(GUI.RepeatButton(new Rect(rotateRX, rotateY, rotateWidth, rotateHeight), string.Empty, "RightArrow")){
						tribeMember.transform.Rotate(Vector3.up, -100.0f * Time.deltaTime, Space.World);
					}
					break;
			}
			
			// GUI.tooltip holds the tooltip of the control under the mouse from the boxes drawn
			// above in this call. Only page 1 sets tooltips, so on other pages nothing here
			// matches.
			switch (GUI.tooltip){					
				case "Common Abilities":
					GUI.Box(new Rect(leftX, topY, topWidth, borderHeight), string.Empty, "LeftHover");
					GUI.Box(new Rect(popupX, -popupY, popupWidth,popupHeight), string.Empty, "CommonAbilities");
					break;
				
				case "Unique Abilities":
					GUI.Box(new Rect(leftX, midY, uniqueWidth, borderHeight), string.Empty, "LeftHover");
					GUI.Box(new Rect(popupX, -popupY, popupWidth,popupHeight), string.Empty, "UniqueAbilities");
					break;
					
				case "Team Roster":
					GUI.Box(new Rect(uniqueX, botY, rosterWidth, borderHeight), string.Empty, "LeftHover");
					GUI.Box(new Rect(popupX, -popupY, popupWidth,popupHeight), string.Empty, "Roster");
					break;
				
				case "Class Items":
					GUI.Box(new Rect(rightX, topY, topWidth, borderHeight), string.Empty, "RightHover");
					GUI.Box(new Rect(popupX, -popupY, popupWidth,popupHeight), string.Empty, "ClassItems");
					break;
				
				case "Resources":
					GUI.Box(new Rect(resourceX, midY, resourceWidth, borderHeight), string.Empty, "RightHover");
					GUI.Box(new Rect(popupX, -popupY, popupWidth,popupHeight), string.Empty, "Resources");
					break;
				
				case "Hexes":
					GUI.Box(new Rect(hexX, botY, hexWidth, borderHeight), string.Empty, "RightHover");
					GUI.Box(new Rect(popupX, -popupY, popupWidth,popupHeight), string.Empty, "Hexes");
					break;
			}
		}
	}
	
	/// <summary>
	/// Pages wrap around: 7 goes to 0 going forward, and 0 goes to 7 going back. Destroying the
	/// current model lets the new page spawn its own.
	/// </summary>
	void Forward(){
		if(index == 7){
			index = 0;
		}
		else{
			index++;
		}
		if(guyLoaded){
			Destroy(tribeMember);
			guyLoaded = false;
		}
	}
	
	void Reverse(){
		if(index == 0){
			index = 7;
		}
		else{
			index--;
		}
		if(guyLoaded){
			Destroy(tribeMember);
			guyLoaded = false;
		}
	}
	
	void FullScreen(){
		if(fullScreen){
			fullScreen = false;
			// Toggling full screen keeps the current size, so only the mode changes. The Update
			// marker check then keeps the marker in step while the options page is open.
			Screen.SetResolution(Screen.width,Screen.height,fullScreen);
			GameObject markOn = GameObject.Find("Marker");
			markOn.transform.renderer.enabled = false;
		}
		else{
			fullScreen = true;
			Screen.SetResolution(Screen.width,Screen.height,fullScreen);
			GameObject markOn = GameObject.Find("Marker");
			markOn.transform.renderer.enabled = true;
		}
	}
	
	//method to hide the main objects, since they overlap with the instructions 
	void HideMain(){
		// This only disables renderers; the objects stay active, so their scripts and colliders
		// keep running.
		GameObject[] fadeOutObjects = GameObject.FindGameObjectsWithTag("Main");
		foreach(GameObject objects in fadeOutObjects){
			objects.transform.renderer.enabled = false;
		}
	}
}
