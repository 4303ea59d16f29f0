/*
 * Draws the title menu with Unity's immediate-mode GUI and hands the chosen match settings to the
 * next scene. Update rescales every widget's position and size as a fraction of the current screen
 * and animates the height of the resolution list. OnGUI then draws one of four screens, picked by
 * the createGame, joinGame and options flags in that order of precedence, or the main screen when
 * none is set. The Create and Join buttons copy the settings into the IPPort on ipPort, keep that
 * object alive across the load and open scene index 1.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	/// <summary>
	/// The object carrying the IPPort component; it is kept across the scene load so the settings
	/// go with it.
	/// </summary>
	public GameObject ipPort;
	private string compIP;
	private string portNum;
	private string password;
	private bool timeLimit;
	private bool hour;
	private bool quarter;
	private bool half;
	private float masterVolume;
	private float sFXVolume;
	private float musicVolume;
	private int numStartingUnits;
	private string resourcesAmount;
	/// <summary>
	/// These flags select the screen OnGUI draws; each Back button clears its flag to return to the
	/// main screen.
	/// </summary>
	private bool joinGame;
	private bool createGame;
	private bool options;
	private bool customize;
	private bool gameLobby;
	private bool loading;
	private bool keyBindings;
	/// <summary>
	/// True while the resolution drop-down is open; Update uses it to grow or shrink curHeight.
	/// </summary>
	private bool screenRes;
	private bool fullscreen;
	private bool isServer;
	
	public GUISkin menuSkin;
	private float buttonWidth;
	private float buttonHeight;
	private float buttonX;
	private float createGameBtnY;
	private float joinGameBtnY;
	private float optionsBtnY;
	private float exitBtnY;
	private float backBtnX;
	private float backBtnY;
	private float backBtnWidth;
	private float backBtnHeight;
	private float createBtnX;
	private float createBtnY;
	private float ipTxtX;
	private float ipTxtY;
	private float ipTxtWidth;
	private float ipTxtHeight;
	private float ipTFX;
	private float ipTFWidth;
	private float portY;
	private float pwY;
	private float titleX;
	private float titleY;
	private float sFXY;
	private float screenResX;
	private float screenResY;
	private float scrollY;
	private float scrollX;
	private float res1BtnY;
	private float res2BtnY;
	private float res3BtnY;
	private float res4BtnY;
	private float res5BtnY;
	private float svHeight;
	private float svWidth;
	private float units3BtnX;
	private float units3BtnY;
	private float units5BtnX;
	private float units5BtnY;
	private float units10BtnX;
	private float units10BtnY;
	private float units20BtnX;
	private float units20BtnY;
	private float unitsBtnWidth;
	private float unitsBtnHeight;
	private float unitsLblX;
	private float unitsLblY;
	private float unitsLblWidth;
	private float unitsLblHeight;
	private float lblX;
	private float lblY;
	private float lblHeight;
	private float lblWidth;
	private float resourselblX;
	private float btnNone;
	private float btnSome;
	private float btnALot;
	private float lblNone;
	private float resourceBtnX;
	private float resourceLblWidth;
	private float resourceLblHeight;
	private float nameX;
	private float nameY;
	private float nameWidth;
	private float nameHeight;
	/// <summary>
	/// The current animated height of the resolution scroll view, moving 5 pixels per frame between
	/// 0 and svHeight.
	/// </summary>
	private float curHeight;
	private Vector2 scrollPos;
	private float optionHeight;
	private float optionsMVY;
	private float optionsMY;
	private float optionsSEY;
	public int X;
	public int Y;
	public int Width;
	public int Height;
	
	// Use this for initialization
	void Start () {
		// Defaults on first entry: full volumes, 3 starting units, no starting resources and port
		// 25005.
		masterVolume = 100f;
		sFXVolume = 100f;
		musicVolume = 100f;
		screenRes = false;
		fullscreen = false;
		isServer = false;
		numStartingUnits = 3;
		resourcesAmount = "None";
		portNum = "25005";
	}
	void Update () {
		int screenWidth = Screen.width;
		int screenHeight = Screen.height;
		// These are recomputed every frame so the layout follows resolution changes. For example,
		// at 1920 x 1080 the main buttons are about 301 by 98 pixels, with their left edge near x
		// 802.
		buttonWidth = screenWidth * 0.156576f;
		buttonHeight = screenHeight * 0.0907441f;
		buttonX = screenWidth * 0.41753653f;
		createGameBtnY = screenHeight * 0.30852994f;
		joinGameBtnY = screenHeight * 0.4537205f;
		optionsBtnY = screenHeight * 0.59891105f;
		exitBtnY = screenHeight * 0.7441016f;
		backBtnX = screenWidth * 0.35490605f;
		backBtnY = screenHeight * 0.8166969f;
		backBtnWidth = screenWidth * 0.114822544f;
		backBtnHeight = screenHeight * 0.054446463f;
		createBtnX = screenWidth * 0.53235906f;
		ipTxtX = screenWidth * 0.34590605f;
		ipTxtY = screenHeight * 0.25408348f;
		ipTxtWidth = screenWidth * 0.09794572f;
		ipTxtHeight = screenHeight * 0.04537205f;
		ipTFX = screenWidth * 0.45070982f;
		ipTFWidth = screenWidth * 0.19832985f;
		portY = screenHeight * 0.3448276f;
		titleX = screenWidth * 0.50104386f;
		titleY = screenHeight * 0.1814882f;
		pwY = screenHeight * 0.7259528f;
		sFXY = screenHeight * 0.42649728f;
		optionHeight = screenHeight * 0.09537205f;
		optionsMVY = screenHeight * 0.23408349f;
		optionsMY = screenHeight * 0.32482758f;
		optionsSEY = screenHeight * 0.40649727f;
		screenResX = screenWidth * 0.5219207f;
		screenResY = screenHeight * 0.51724136f;
		scrollX = screenWidth * 0.5219207f;
		scrollY = screenHeight * 0.58076227f;
		svHeight = screenHeight * 0.3629764f;
		svWidth = screenWidth * 0.13048017f;
		// Resolution entries sit at fixed fractions of the scroll view height. At 1080 rows
		// svHeight is about 392, giving a 68.6 pixel step between entries, and the first entry
		// sits at 0.
		res1BtnY = svHeight * 0.175f;
		res2BtnY = svHeight * 0.35f;
		res3BtnY = svHeight * 0.525f;
		res4BtnY = svHeight * 0.7f;
		res5BtnY = svHeight * 0.875f;
		unitsLblX = screenWidth * 0.34446764f;
		unitsLblY = screenHeight * 0.41666666f;
		unitsLblWidth = screenWidth * 0.15866388f;
		unitsLblHeight = screenHeight * 0.12862319f;
		unitsBtnWidth = screenWidth * 0.01565762f;
		unitsBtnHeight = screenHeight * 0.027173912f;
		units3BtnX = screenWidth * 0.43110648f;
		units3BtnY = screenHeight * 0.4981884f;
		units5BtnY = screenHeight * 0.5452899f;
		units10BtnY = screenHeight * 0.5905797f;
		units20BtnY = screenHeight * 0.6413044f;
		lblX = screenWidth * 0.39039665f;
		lblWidth = screenWidth * 0.026096033f;
		lblHeight = screenHeight * 0.045289855f;
		resourselblX = screenWidth * 0.49373695f;
		resourceBtnX = screenWidth * 0.5929019f;
		btnNone = screenHeight * 0.5072464f;
		btnSome = screenHeight * 0.5742754f;
		btnALot = screenHeight * 0.64855075f;
		lblNone = screenWidth * 0.5302714f;
		resourceLblHeight = screenHeight * 0.036231883f;
		resourceLblWidth = screenWidth * 0.04697286f;
		nameX = screenWidth * 0.3183716f;
		nameWidth = screenWidth * 0.37578288f;
		nameHeight = screenHeight * 0.307971f;
		// The height grows toward svHeight while the list is open and shrinks toward 0 once it is
		// closed, clamping so it lands exactly on either end; at 1080 rows, opening takes about 79
		// frames.
		if (screenRes == true && curHeight != svHeight) {
			curHeight += 5f;
			if(curHeight > svHeight){
				curHeight = svHeight;
			}
		}else if(curHeight != 0 && screenRes == false){
			curHeight -= 5f;
			if(curHeight < 0f){
				curHeight = 0f;
			}
		}
	}
	void OnGUI(){
		// The menu skin applies to every control drawn below, including the custom styles named in
		// each call.
		GUISkin guiOrig = GUI.skin;
		GUI.skin = menuSkin;
		if(createGame == true){
			// This is reassigned on every GUI pass, and the port box below is a TextArea whose
			// return is ignored, so 25005 is the port handed on from either screen.
			portNum = "25005";
			// Each screen draws inside a full-screen group, so child rectangles use screen
			// coordinates.
			GUI.BeginGroup(new Rect(0,0,Screen.width,Screen.height));
			GUI.Label(new Rect(titleX,titleY,0,0), "Create Game", "label");
			GUI.TextArea(new Rect(ipTxtX,ipTxtY,ipTxtWidth,ipTxtHeight), "IP Address:", "textarea");
			// The return value is discarded, so the address stays the one taken from
			// Network.player when Create was pressed.
			GUI.TextArea(new Rect(ipTFX ,ipTxtY,ipTFWidth,ipTxtHeight), compIP, "textfield");
			GUI.TextArea(new Rect(ipTxtX,portY,ipTxtWidth,ipTxtHeight), "Port:", "textarea");			
			GUI.TextArea(new Rect(ipTFX ,portY,ipTFWidth,ipTxtHeight), portNum, "textfield");
			GUI.TextArea(new Rect(ipTxtX, pwY,ipTxtWidth,ipTxtHeight), "Password:", "textarea");
			// Password input is capped at 10 characters.
			password = GUI.TextField(new Rect(ipTFX, pwY,ipTFWidth,ipTxtHeight), password,10, "textfield");		
			GUI.Label(new Rect(unitsLblX,unitsLblY,unitsLblWidth,unitsLblHeight),"Number of\nStarting Units","textarea");
			GUI.Label(new Rect(resourselblX,unitsLblY,unitsLblWidth,unitsLblHeight),"Starting\nResources","textarea");
			// Each click sets the unit count; the highlight for the current choice is drawn after
			// all the buttons.
			if(GUI.Button(new Rect(units3BtnX,units3BtnY,unitsBtnWidth,unitsBtnHeight), "", "SmallButtons1")){
				numStartingUnits = 3;
			}if(GUI.Button(new Rect(units3BtnX,units5BtnY,unitsBtnWidth,unitsBtnHeight), "", "SmallButtons2")){
				numStartingUnits = 5;
			}if(GUI.Button(new Rect(units3BtnX,units10BtnY,unitsBtnWidth,unitsBtnHeight), "", "SmallButtons3")){
				numStartingUnits = 10;
			}if(GUI.Button(new Rect(units3BtnX,units20BtnY,unitsBtnWidth,unitsBtnHeight), "", "SmallButtons4")){
				numStartingUnits = 20;
			}
			GUI.Label(new Rect(lblX,units3BtnY,lblWidth,lblHeight),"3","textarea");
			GUI.Label(new Rect(lblX,units5BtnY,lblWidth,lblHeight),"5","textarea");
			GUI.Label(new Rect(lblX,units10BtnY,lblWidth,lblHeight),"10","textarea");
			GUI.Label(new Rect(lblX,units20BtnY,lblWidth,lblHeight),"20","textarea");
			
			// Resource choices are stored as the strings None, Some and A Lot, and these strings
			// are what IPPort receives.
			if(GUI.Button(new Rect(resourceBtnX,btnNone,unitsBtnWidth,unitsBtnHeight), "", "SmallButtons3")){
				resourcesAmount = "None";
			}if(GUI.Button(new Rect(resourceBtnX,btnSome,unitsBtnWidth,unitsBtnHeight), "", "SmallButtons4")){
				resourcesAmount = "Some";
			}if(GUI.Button(new Rect(resourceBtnX,btnALot,unitsBtnWidth,unitsBtnHeight), "", "SmallButtons1")){
				resourcesAmount = "A Lot";
			}
			GUI.Label(new Rect(lblNone,btnNone,resourceLblWidth,resourceLblHeight),"None","textarea");
			GUI.Label(new Rect(lblNone,btnSome,resourceLblWidth,resourceLblHeight),"Some","textarea");
			GUI.Label(new Rect(lblNone,btnALot,resourceLblWidth,resourceLblHeight),"A Lot","textarea");
			
			// Every setting is written into IPPort before its object is marked to survive the load
			// of scene 1, so the values travel with it.
			if(GUI.Button(new Rect(createBtnX,backBtnY,backBtnWidth,backBtnHeight), "Create", "SmallButtons1")){
				isServer = true;
				ipPort.transform.GetComponent<IPPort>().SetIp(compIP);
				ipPort.transform.GetComponent<IPPort>().SetPort(portNum);
				ipPort.transform.GetComponent<IPPort>().SetServer(isServer);
				ipPort.transform.GetComponent<IPPort>().SetStartingUnits(numStartingUnits);
				ipPort.transform.GetComponent<IPPort>().SetResources(resourcesAmount);
				ipPort.transform.GetComponent<IPPort>().SetPassword(password);
				DontDestroyOnLoad(ipPort);
				Application.LoadLevel(1);
			}
			if(GUI.Button(new Rect(backBtnX,backBtnY,backBtnWidth,backBtnHeight), "Back", "SmallButtons1")){
				createGame = false;
				// Clearing the port has no lasting effect on a form screen, since both form
				// branches set it again on each pass.
				portNum = string.Empty;
			}
			// Highlight boxes are drawn over the selected buttons. Any unit count other than 3, 5
			// or 10 highlights 20, and any resource value other than None or Some highlights A
			// Lot.
			if(numStartingUnits == 3){
				GUI.Box(new Rect(units3BtnX,units3BtnY,unitsBtnWidth,unitsBtnHeight),"","btnSelected");
			}else if(numStartingUnits == 5){
				GUI.Box(new Rect(units3BtnX,units5BtnY,unitsBtnWidth,unitsBtnHeight),"","btnSelected");
			}else if(numStartingUnits == 10){
				GUI.Box(new Rect(units3BtnX,units10BtnY,unitsBtnWidth,unitsBtnHeight),"","btnSelected");
			}else{
				GUI.Box(new Rect(units3BtnX,units20BtnY,unitsBtnWidth,unitsBtnHeight),"","btnSelected");
			}
			if(resourcesAmount == "None"){
				GUI.Box(new Rect(resourceBtnX,btnNone,unitsBtnWidth,unitsBtnHeight),"","btnSelected");
			}else if(resourcesAmount == "Some"){
				GUI.Box(new Rect(resourceBtnX,btnSome,unitsBtnWidth,unitsBtnHeight),"","btnSelected");
			}else{
				GUI.Box(new Rect(resourceBtnX,btnALot,unitsBtnWidth,unitsBtnHeight),"","btnSelected");
			}
			GUI.EndGroup();
		}else if(joinGame == true){
			portNum = "25005";
			GUI.BeginGroup(new Rect(0,0,Screen.width,Screen.height));
			GUI.Label(new Rect(titleX,titleY,0,0), "Join Game", "label");
			GUI.TextArea(new Rect(ipTxtX,ipTxtY,ipTxtWidth,ipTxtHeight), "IP Address:", "textarea");
			// The joining player types the host address here, up to 16 characters, which is enough
			// for a dotted IPv4 address.
			compIP = GUI.TextField(new Rect(ipTFX ,ipTxtY,ipTFWidth,ipTxtHeight), compIP, 16, "textfield");
			GUI.TextArea(new Rect(ipTxtX,portY,ipTxtWidth,ipTxtHeight), "Port:", "textarea");
			GUI.TextArea(new Rect(ipTFX ,portY,ipTFWidth,ipTxtHeight), portNum, "textfield");
			GUI.TextArea(new Rect(ipTxtX, pwY,ipTxtWidth,ipTxtHeight), "Password:", "textarea");
			password = GUI.TextField(new Rect(ipTFX, pwY,ipTFWidth,ipTxtHeight), password,10, "textfield");
			// Only the address, port, server flag and password are sent when joining. Unit and
			// resource choices are set only on the Create path.
			if(GUI.Button(new Rect(createBtnX,backBtnY,backBtnWidth,backBtnHeight), "Join", "SmallButtons1")){
				// Join marks IPPort as not the server, the opposite of Create.
				isServer = false;
				ipPort.transform.GetComponent<IPPort>().SetIp(compIP);
				ipPort.transform.GetComponent<IPPort>().SetPort(portNum);
				ipPort.transform.GetComponent<IPPort>().SetServer(isServer);
				ipPort.transform.GetComponent<IPPort>().SetPassword(password);
				DontDestroyOnLoad(ipPort);
				Application.LoadLevel(1);
			}
			if(GUI.Button(new Rect(backBtnX,backBtnY,backBtnWidth,backBtnHeight), "Back", "SmallButtons1")){
				joinGame = false;
			}
			
			GUI.EndGroup();
		}else if(options == true){
			GUI.BeginGroup(new Rect(0,0,Screen.width,Screen.height));
			GUI.Label(new Rect(titleX,titleY,0,0), "Options", "label");
			GUI.Label(new Rect(ipTxtX,optionsMVY,ipTxtWidth,optionHeight), "Master Volume", "label");
			// The left and right values are 100 and 0, so the slider reads 100 at its left end and
			// 0 at its right.
			masterVolume = GUI.HorizontalSlider(new Rect(ipTFX ,ipTxtY,ipTFWidth,optionHeight), masterVolume, 100, 0);
			GUI.Label(new Rect(ipTxtX,optionsMY,ipTxtWidth,optionHeight), "Music", "label");
			musicVolume = GUI.HorizontalSlider(new Rect(ipTFX ,portY,ipTFWidth,ipTxtHeight), musicVolume, 100, 0);
			GUI.Label(new Rect(ipTxtX,optionsSEY,ipTxtWidth,optionHeight), "Sound Effects", "label");
			sFXVolume = GUI.HorizontalSlider(new Rect(ipTFX ,sFXY,ipTFWidth,optionHeight), sFXVolume, 100, 0);
			// The caption shows the current resolution, and clicking toggles the drop-down open or
			// closed.
			if(GUI.Button(new Rect(screenResX,screenResY,backBtnWidth,backBtnHeight), Screen.width + " x " + Screen.height, "SmallButtons2")){
				if(screenRes){
					screenRes = false;
				}else{
					screenRes = true;
				}
			}
			if(screenRes){
				// The visible height is the animated curHeight, while the content area is a fixed
				// 500 by 1000. Both scroll bars are forced on because screenRes is true inside
				// this block.
				scrollPos = GUI.BeginScrollView(new Rect(scrollX, scrollY, svWidth, curHeight),scrollPos, new Rect(0,0, 500,1000),screenRes,screenRes);
				if(GUI.Button(new Rect(0,0,backBtnWidth,backBtnHeight), "1920 x 1080", "SmallButtons1")){
					// Each choice applies its resolution using the fullscreen field, which Start
					// sets to false, and then closes the list.
					Screen.SetResolution(1920,1080,fullscreen);
					screenRes = false;
				}
				if(GUI.Button(new Rect(0,res1BtnY,backBtnWidth,backBtnHeight), "1366 x 768", "SmallButtons2")){
					Screen.SetResolution(1366,768,fullscreen);
					screenRes = false;
				}
				if(GUI.Button(new Rect(0,res2BtnY,backBtnWidth,backBtnHeight), "1280 x 1024", "SmallButtons3")){
					Screen.SetResolution(1280, 1024,fullscreen);
					screenRes = false;
				}
				if(GUI.Button(new Rect(0,res3BtnY,backBtnWidth,backBtnHeight), "1280 x 800", "SmallButtons4")){
					Screen.SetResolution(1280, 800,fullscreen);
					screenRes = false;
				}
				if(GUI.Button(new Rect(0,res4BtnY,backBtnWidth,backBtnHeight), "1024 x 768", "SmallButtons1")){
					Screen.SetResolution(1024, 768, fullscreen);
					screenRes = false;
				}
				if(GUI.Button(new Rect(0,res5BtnY,backBtnWidth,backBtnHeight), "800 x 600", "SmallButtons2")){
					Screen.SetResolution(800, 600, fullscreen);
					screenRes = false;
				}
				GUI.EndScrollView();
			}
			if(GUI.Button(new Rect(backBtnX,backBtnY,backBtnWidth,backBtnHeight), "Back", "SmallButtons1")){
				options = false;
				// Closing the list here means Options opens with it shut next time.
				screenRes = false;
			}
			GUI.EndGroup();
		}else{
			GUI.BeginGroup(new Rect(0,0,Screen.width,Screen.height));
			// On the main screen, the GameName style draws the title art across the top.
			GUI.Box(new Rect(nameX,0,nameWidth,nameHeight),"", "GameName");
			if(GUI.Button(new Rect(buttonX,createGameBtnY,buttonWidth,buttonHeight), "Create", "Buttons1")){
				createGame = true;
				// Create prefills the address with this machine's IP from Network.player and
				// resets the password and time-limit flags.
				compIP = Network.player.ipAddress;
				portNum = string.Empty;
				password = string.Empty;
				timeLimit = false;
				hour = false;
				quarter = false;
				half = false;	
			}
			if(GUI.Button(new Rect(buttonX,joinGameBtnY,buttonWidth,buttonHeight), "Join", "Buttons2")){
				joinGame = true;
				// Join starts with an empty address for the player to fill in.
				compIP = string.Empty;
				portNum = string.Empty;
				password = string.Empty;
			}
			if(GUI.Button(new Rect(buttonX,optionsBtnY,buttonWidth,buttonHeight), "Options", "Buttons3")){
				options = true;
			}
			if(GUI.Button(new Rect(buttonX,exitBtnY,buttonWidth,buttonHeight), "Exit", "Buttons4")){
				// Application.Quit has no effect inside the editor.
				Application.Quit();
			}
			GUI.EndGroup();
		}
	}
}
