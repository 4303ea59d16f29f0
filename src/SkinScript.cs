using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Layout fields hold pixel values derived from fractions of Screen.width and Screen.height; change
/// a fraction inside OnWindowSizeChange rather than a field initialiser, because that method
/// overwrites the fields on start and after every resize.
/// </summary>
public class SkinScript : MonoBehaviour {

    /// <summary>
    /// Assigned to GUI.skin at the top of every OnGUI call; each style name passed below, including
    /// a member's GameObject name such as "Scavenger(Clone)" for its portrait, is looked up in this
    /// skin.
    /// </summary>
    public GUISkin gameSkin;
    /// <summary>
    /// Nothing here assigns it; it only fills the image slot of controls whose whole look comes
    /// from their named style.
    /// </summary>
    private Texture2D NotNeeded;

    /// <summary>
    /// Gates only the tooltip text boxes; the yellow-style "HighLight" box over a hovered grid
    /// button is drawn whether or not this is set.
    /// </summary>
    public bool toolTipsEnabled; //used for turning off tool tips

    /// <summary>
    /// Holds the real counts; the int fields below are display copies that can lag behind it while
    /// a "+n" gain label is floating.
    /// </summary>
    private ResourcesScript resources; //resource object from mapgenerator

    /// <summary>
    /// Set only through SetTribeMember; every ability button reads playerUnit's UnitBaseClass
    /// abilities by index, so it must be non-null whenever TribeMember names a class that has such
    /// buttons.
    /// </summary>
    private Transform playerUnit;  //holds the player unit (current one selected)

    /// <summary>
    /// Pairs a name with a guard and an action; the action buttons follow the same pattern through
    /// UnitBaseClass.Ability, calling execute only after canExecute returns true.
    /// </summary>
    public struct Ability
    {
        public string name;
        public CanExecute canExecute;
        public Execute execute;
    }
    public delegate bool CanExecute();
    public delegate void Execute();

    public List<Ability> abilities;

    /// <summary>
    /// Its position is moved whenever a unit is selected; its height is kept and its x and z follow
    /// the selected unit.
    /// </summary>
    public GameObject camera;

    /// <summary>
    /// Start reads the screen size again, and Update compares these two fields with the live size
    /// each frame to detect a resize and rerun OnWindowSizeChange.
    /// </summary>
    private int screenWidth = Screen.width;
    private int screenHeight = Screen.height;
    /// <summary>
    /// Start reassigns this from the MapGenerator object, replacing any value set before it; OnGUI
    /// asks it whether the game is over and whether this player won.
    /// </summary>
    public WinningConditions gameOver; //Holds the winning conditions, handles the win/loss screens

    //holds all members
    public List<GameObject> memberList;

    //x,y of movable skin position
    public float X = 0.0f;
    public float Y = 0.0f;
    //width and height for movable skin size
    public int Width = 0;
    public int Height = 0;

    //Modifying the positions of individual skin items 1366x768 needs -1 multiplier for some items Actions Bar especially
    private float foodPos;
    /// <summary>
    /// These are x offsets inside the resource bar group, each a fraction of resourceBarWidth; the
    /// floating gain labels reuse them as screen x, which matches because the bar group starts at
    /// the screen's left edge.
    /// </summary>
    private float scrapPos;
    private float populationPos;
    private float timeXPos;
    /// <summary>
    /// timeYPos is first set to the screen height in OnWindowSizeChange and then replaced by a
    /// fraction of the resource bar height; the clock label uses the second value.
    /// </summary>
    private float timeYPos;
    private float timeHeight;
    private float timeWidth;
    private float resourceBarYPos;

    private float machetePos;
    private float stompSignPos;
    private float nailgunPos;
    private float crossbowPos;
    private float toolboxPos;
    private float timerPos;

    //resource bar attr
    private float resourceHeight;
    private float resourceWidth;
    /// <summary>
    /// Display copies of the resource totals; Update refreshes them at once on a drop but holds
    /// them at the old value on a rise until the matching gain label finishes.
    /// </summary>
    private int scrap;
    private int food;
    private int machete;
    private int stompSign;
    private int nailGun;
    private int crossbow;
    private int toolBox;
    /// <summary>
    /// Refreshed from memberList.Count every Update and shown as "n / 10" in the resource bar.
    /// </summary>
    private int population;
    // end

    private int timeMin;
    private int timeSec;
    // end


    //vars for end game screen
    private float endScreenX;
    private float endScreenY;
    private float endScreenWidth;
    private float endScreenHeight;
    private float endButtonX;
    private float endButtonY;
    private float endButtonWidth;
    private float endButtonHeight;
    //end

    //vars for bars under portriat / above action bar
    private float bottomBarY;
    private float bottomBarHeight;

    //used for animation for gains
    private bool scrapAdded;
    /// <summary>
    /// While one of these is true, a "+n" or "+1" label floats upward above that count; clearing it
    /// re-syncs the count from resources.
    /// </summary>
    private bool foodAdded;
    private bool macheteAdded;
    private bool nailGunAdded;
    private bool stompSignAdded;
    private bool crossbowAdded;
    private bool toolBoxAdded;
    /// <summary>
    /// Size of the last scrap or food rise shown in its label; the weapon labels always show "+1"
    /// and keep no amount.
    /// </summary>
    private int scrapAdd;
    private int foodAdd;
    /// <summary>
    /// Starting y, in screen pixels, for every gain label; at 0.25 px per OnGUI call a label needs
    /// 200 calls to reach 0, and since OnGUI can run several times a frame the on-screen time
    /// depends on the event rate.
    /// </summary>
    private float maxY;
    private float scrapY;
    private float foodY;
    private float macheteY;
    private float stompSignY;
    private float nailGunY;
    private float crossBowY;
    private float toolBoxY;

	//vars for ToolTip
	private float tooltipX;
	/// <summary>
	/// Tooltip box geometry, placed just above the action bar on the right: at 1366x768 its bottom
	/// edge is about 10 px above the bar.
	/// </summary>
	private float tooltipY;
	private float tooltipWidth;
	private float tooltipHeight;
	/// <summary>
	/// baseY and enemyBaseY are the rows for the own and opposing base countdown bars; enemyBaseY
	/// sits exactly one baseHeight below baseY, so the two bars stack without a gap.
	/// </summary>
	private float baseHeight;
	private float baseY;
	private float enemyBaseY;
	//end



    //badge attributes
    private float buttonWidth;
    /// <summary>
    /// Cell size and the three column and row offsets of the action grid, all relative to the
    /// action bar group.
    /// </summary>
    private float buttonHeight;
    private float leftButtonPosHorizontal;
    private float middleButtonPosHorizontal;
    private float rightButtonPosHorizontal;
    private float topButtonPosVertical;
    private float middleButtonPosVertical;
    private float bottomButtonPosVertical;

    //end badge




    //Portriats
    //position of each portriat in a row
    private float[] relativePortModifier = new float[10];
    //end

    //attributes of portriat panel
    private bool portriatsEndabled;
    /// <summary>
    /// False while the portrait panel is sliding; Update moves portriatsY each frame until it
    /// reaches the target for the current portriatsEndabled value and then sets this back to true.
    /// </summary>
    private bool portriatsAtPosition;
    //end

    private float timer;
    /// <summary>
    /// seconds and minutes are derived from timer in Update and only read by the clock label in
    /// OnGUI.
    /// </summary>
    private int seconds;
    private int minutes;

    /// <summary>
    /// Geometry of the panel show/hide toggle inside the portrait group.
    /// </summary>
    private float portriatEnabledBtnX;
    private float portriatEnabledBtnY;
    private float portriatDisabledBtnX;
    private float portraitDisabledBtnY;
    private float portriatBtnWidth;
    private float portriatBtnHeight;

    //vars for portriats
    private float portH;
    /// <summary>
    /// Size of one portrait cell; the health, stamina and progress bars are drawn at the same
    /// origin and scaled horizontally from portW.
    /// </summary>
    private float portW;
    //end

    //vars for portriat Overlay
    private float portOverlayW;
    /// <summary>
    /// The selection highlight box is slightly larger than a portrait and offset 1.5 px up and left
    /// so it frames the cell.
    /// </summary>
    private float portOverlayH;
    private float portOverlayX;
    private float portOverlayY;
    //end

    //vars for access to the Bars
    private float port1PosVertical;
    /// <summary>
    /// Portrait row y values inside the portrait group: members 0 to 9 use the first, members 10 to
    /// 19 the second.
    /// </summary>
    private float port2PosVertical;
    //end

    //vars for portriat vertical values 
    private float portriatsEnabledPos;
    /// <summary>
    /// portriatsEnabledPos shows the whole panel (used with more than ten members),
    /// portriatsLessTen shows only the first row, and portriatsDisabledPos leaves just the top
    /// strip with the toggle button on screen.
    /// </summary>
    private float portriatsDisabledPos;
    /// <summary>
    /// Pixels the panel moves per Update while sliding; it is a fraction of screen height, so the
    /// slide takes the same number of frames at any resolution.
    /// </summary>
    private float moveFactor;
    /// <summary>
    /// Style name of the toggle button, switched between "PortriatsEnabled" and "PortriatsDisabled"
    /// together with portriatsEndabled.
    /// </summary>
    private string portriatStyle;
    //end

    //vars for stamina
    private float staminaBarWidth;
    //end


    //vars for health
    private float healthBarWidth;
    /// <summary>
    /// Height of the thin text strips under first-row portraits that print the health and stamina
    /// numbers.
    /// </summary>
    private float barHeight;
    //end

    //more vars for health and stamina
    private float stamina1Y;
    /// <summary>
    /// stamina1Y and health1Y are the y values of those first-row text strips; second-row portraits
    /// print their numbers inside the bars instead.
    /// </summary>
    private float stamina2Y;
    private float health1Y;
    private float health2Y;
    /// <summary>
    /// Raised panel y used when there are ten or fewer members, so only the first row of slots
    /// shows.
    /// </summary>
    private float portriatsLessTen;
    //end

    public string TribeMember;

    //modifys the action bar to display upgrading
    private bool upgrade;
    /// <summary>
    /// upgrade swaps the Scavenger grid for its upgrade choices, craft and lights swap the Tinkerer
    /// grid for its submenus, and options shows the full-screen options overlay.
    /// </summary>
    private bool options;
    private bool lights;
    private bool craft;

    //vars for options
    private float ipTxtX;
    private float ipTxtY;
    private float ipTxtWidth;
    private float ipTxtHeight;
    private float ipTFX;
    private float ipTFWidth;
    private float titleX;
    private float titleY;
    /// <summary>
    /// The three volume sliders run from 100 at the left end to 0 at the right, so each value stays
    /// within 0 to 100.
    /// </summary>
    private float masterVolume;
    private float sFXVolume;
    private float musicVolume;
    private bool screenRes;
    private bool fullscreen;
    private float optionHeight;
    private float optionsMVY;
    private float optionsMY;
    private float optionsSEY;
    private float screenResX;
    private float screenResY;
    private float scrollY;
    private float scrollX;
    private float optionsBtnHeight;
    private float optinonsBtnWidth;
    private float sFXY;
    private float portY;
    /// <summary>
    /// Scroll offset of the resolution list, carried between OnGUI calls by BeginScrollView.
    /// </summary>
    private Vector2 scrollPos;
    private float svHeight;
    private float svWidth;
    /// <summary>
    /// Visible height of the resolution list; Update grows it by 5 px per frame toward svHeight
    /// while the list is open and shrinks it toward 0 when closed.
    /// </summary>
    private float curHeight;
    private float res1BtnY;
    private float res2BtnY;
    private float res3BtnY;
    private float res4BtnY;
    private float res5BtnY;
    private float backBtnX;
    private float backBtnY;
    private float scrollBtnWidth;
    private float scrollBtnHeight;
    private float fullScreenTxtWidth;
    private float fullScreenTxtHeight;
    private float fullScreenBtnX;
    private float fullScreenBtnY;
    private float fullScreenBtnWidth;
    private float fullScreenBtnHeight;
    private float forefeitBtnX;
    //end


    //Action bar
    private float actionHeight;
    /// <summary>
    /// Action bar geometry; it is anchored to the bottom-right corner and the minimap frame reuses
    /// its size at the bottom-left.
    /// </summary>
    private float actionWidth;
    private float actionX;
    private float actionY;
    //end

    //Portriat
    private float portriatsHeight;
    /// <summary>
    /// Portrait panel geometry; only portriatsY changes between resizes, as the panel slides.
    /// </summary>
    private float portriatsWidth;
    private float portriatsX;
    private float portriatsY;
    //end

    private float resourceBarHeight;
    /// <summary>
    /// The resource bar spans the full screen width along the top edge.
    /// </summary>
    private float resourceBarWidth;


    // Use this for initialization
    void Start() {
        // An empty name makes OnGUI draw the all-empty action grid until a unit is selected.
        TribeMember = string.Empty;
        upgrade = false;
        lights = false;
        craft = false;

        // The panel starts shown; together with portriatsAtPosition set further down, it begins at
        // rest with no slide.
        portriatsEndabled = true;
        toolTipsEnabled = true;


        // Find and GetComponent look up by name and type at runtime, so without an object named
        // MapGenerator carrying both components the next calls fail with a NullReferenceException.
        resources = GameObject.Find("MapGenerator").GetComponent<ResourcesScript>(); //dont change find is still most accurate way to get local objects
		gameOver = GameObject.Find("MapGenerator").GetComponent<WinningConditions>();

		//Screen Res for health bars etc
		screenWidth = Screen.width;
		screenHeight = Screen.height;

        // OnWindowSizeChange reads memberList.Count to place the portrait panel, so memberList
        // must already be non-null here.
        OnWindowSizeChange();


        // OnWindowSizeChange has already put the panel at its raised position, so marking it
        // settled stops Update from sliding it.
        portriatsAtPosition = true;
        portriatStyle = "PortriatsEnabled";
        options = false;
        screenRes = false;
        // Mirrors the current mode so the options overlay's toggle starts in the right state.
        fullscreen = Screen.fullScreen;


        scrapAdd = 0;
        foodAdd = 0;
        // Every gain label starts at this y and is only armed later by Update.
        maxY = 50f;
        scrapY = maxY;
        foodY = maxY;
        stompSignY = maxY;
        nailGunY = maxY;
        crossBowY = maxY;
        toolBoxY = maxY;
        macheteY = maxY;

        // Snapshotting the counts here means the first Update sees no difference, so the starting
        // stock is not shown as a gain.
        scrap = resources.GetScrapCount();
        food = resources.GetFoodCount();
        machete = resources.GetMacheteCount();
        // The stomp sign count comes from GetBattleAxeCount and the toolbox count from
        // GetWrenchCount; the display names and the ResourcesScript names differ.
        stompSign =  resources.GetBattleAxeCount();
        nailGun = resources.GetNailGunCount();
        crossbow =  resources.GetCrossbowCount();
        toolBox =  resources.GetWrenchCount();

        // No gain labels float at start.
        scrapAdded = false;
        foodAdded = false;
        macheteAdded = false;
        stompSignAdded = false;
        nailGunAdded = false;
        crossbowAdded = false;
        toolBoxAdded = false;


    }

    // Update is called once per frame
    void Update()
    {
		//start clock
		timer += Time.deltaTime;
		// timer accumulates scaled deltaTime, so the clock pauses when Time.timeScale is 0; e.g.
		// timer 125.7 gives seconds 5 and minutes 2.
		seconds = (int)(timer % 60);
		minutes = (int)(timer/60);
        //end


        //Update the res gains
        if (scrap != resources.GetScrapCount())
        {
            // Only the first rise of scrap arms the label; on the next Update scrapAdded is
            // already true, so the else branch copies the new total, and the shown scrap count is
            // held back for a single frame while "+n" keeps floating.
            if (scrap < resources.GetScrapCount() && scrapAdded == false) //adding something
            {
                scrapAdded = true;
                // Worked case: shown scrap 40 and a new total of 55 set scrapAdd to 15, drawn as
                // "+15".
                scrapAdd = resources.GetScrapCount() - scrap;
            }
            else //subtracting
            {
                scrap = resources.GetScrapCount();
            }
        }

        if (food != resources.GetFoodCount())
        {
            // Food has no scrapAdded-style guard, so while the shown count stays below the total,
            // foodAdd is recomputed each frame; a rise from 4 to 6 shows "+2", and a further rise
            // to 7 mid-float changes it to "+3".
            if (food < resources.GetFoodCount()) //adding something
            {
                foodAdded = true;
                foodAdd = resources.GetFoodCount() - food;
            }
            else //subtracting
            {
                // Any drop is copied straight away with no label.
                food = resources.GetFoodCount();
            }
        }

        if (machete != resources.GetMacheteCount())
        {
            // A weapon rise only arms the flag; the shown count stays frozen until the label
            // finishes, and the label reads "+1" whatever the real increase.
            if (machete < resources.GetMacheteCount()) //adding something
            {
                macheteAdded = true;
            }
            else //subtracting
            {
                machete = resources.GetMacheteCount();
            }
        }

        // Stomp sign rises are read through GetBattleAxeCount.
        if (stompSign != resources.GetBattleAxeCount())
        {
            if (stompSign < resources.GetBattleAxeCount()) //adding something
            {
                stompSignAdded = true;
            }
            else //subtracting
            {
                stompSign = resources.GetBattleAxeCount();
            }
        }

        if (nailGun != resources.GetNailGunCount())
        {
            if (nailGun < resources.GetNailGunCount()) //adding something
            {
                nailGunAdded = true;
            }
            else //subtracting
            {
                nailGun = resources.GetNailGunCount();
            }
        }

        if (crossbow != resources.GetCrossbowCount())
        {
            if (crossbow < resources.GetCrossbowCount()) //adding something
            {
                crossbowAdded = true;
            }
            else //subtracting
            {
                crossbow = resources.GetCrossbowCount();
            }
        }
        // Toolbox rises are read through GetWrenchCount.
        if (toolBox != resources.GetWrenchCount())
        {
            if (toolBox < resources.GetWrenchCount()) //adding something
            {
                toolBoxAdded = true;
            }
            else //subtracting
            {
                toolBox = resources.GetWrenchCount();
            }
        }
        //end

        population = memberList.Count;

        // A size change from SetResolution, the fullscreen toggle or window resizing lands here on
        // the next frame and rebuilds every layout value.
        if (screenWidth != Screen.width || screenHeight != Screen.height)
        {
            screenWidth = Screen.width;
            screenHeight = Screen.height;
            OnWindowSizeChange();
        }



        // Lowering: the panel moves down by moveFactor each frame and snaps to
        // portriatsDisabledPos once it reaches or passes it; at 768 px high that is about 7 px a
        // frame, covering the 70 px from portriatsLessTen in about ten frames.
        if (portriatsEndabled == false && portriatsAtPosition == false)
        {
            if (portriatsY >= portriatsDisabledPos)//position of no more movement down
            {
                portriatsY = portriatsDisabledPos;
                portriatsAtPosition = true;
            }
            else
            {
                // Growing y moves the panel down, since GUI y runs from the top of the screen.
                portriatsY += moveFactor;//1366x768
            }
        }
        else if (portriatsEndabled == true && portriatsAtPosition == false)
        {
            // Raising: the target is the two-row position when there are more than ten members,
            // else the one-row position.
            if (memberList.Count > 10)
            {
                if (portriatsY <= portriatsEnabledPos) //position of 2 row
                {
                    portriatsY = portriatsEnabledPos;
                    portriatsAtPosition = true;
                }
                else
                {

                    portriatsY -= moveFactor; //1366x768

                }
            }
            else
            {
                // With ten or fewer members the panel stops at portriatsLessTen, leaving the empty
                // second row below the screen edge.
                if (portriatsY <= portriatsLessTen)
                {
                    portriatsY = portriatsLessTen;
                    portriatsAtPosition = true;
                }
                else
                {

                    portriatsY -= moveFactor; //1366x768

                }

            }
        }


        // Escape toggles the options overlay whether it was opened by the key or left open
        // earlier.
        if (Input.GetKeyDown(KeyCode.Escape)) //Sets to true
        {
            if (options == true)
            {
                options = false;
            }
            else
            {
                options = true;
            }



        }


        // Animates the resolution list; at 768 px high svHeight is about 279 px, so opening takes
        // about 56 frames, and the clamp stops the last step from overshooting.
        if (screenRes == true && curHeight != svHeight)
        {
            curHeight += 5;
            if (curHeight > svHeight)
            {
                curHeight = svHeight;
            }
        }
        else if (curHeight != 0 && screenRes == false)
        {
            curHeight -= 5;
            if (curHeight < 0)
            {
                curHeight = 0;
            }
        }


        // Keys 1 to 9 select indices 0 to 8 and key 0 selects index 9, matching the left-to-right
        // order of the first portrait row; the else-if chain handles at most one key per frame.
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            SelectUnit(9);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            SelectUnit(0);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            SelectUnit(1);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            SelectUnit(2);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            SelectUnit(3);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            SelectUnit(4);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            SelectUnit(5);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            SelectUnit(6);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            SelectUnit(7);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            SelectUnit(8);
        }

    }



    /// <summary>
    /// Runs once per GUI event, possibly several times a frame, so everything is redrawn on each
    /// call and the gain labels advance per call. The gameplay branch draws portraits, bottom bar,
    /// action grid, base bars, minimap frame, resource bar, tooltips and options in that order, so
    /// later pieces paint over earlier ones; the gain labels after the branch are drawn in both
    /// branches.
    /// </summary>
    void OnGUI()
    {
        // Style names used below resolve against this skin only after it is assigned.
        GUI.skin = gameSkin;


        // While the game runs the full HUD is drawn; once it is over only the win or lose screen
        // and any floating gain labels remain.
        if (gameOver.isGameOver() == false)
        {
			// Everything up to EndGroup is positioned relative to the panel's corner, so changing
			// portriatsY slides every portrait, bar and the toggle together.
			GUI.BeginGroup(new Rect(portriatsX, portriatsY, portriatsWidth, portriatsHeight), string.Empty, "Portriats");
			// The toggle flips the shown state, clears portriatsAtPosition so Update starts the
			// slide, and swaps the button's style.
			if (GUI.Button(new Rect(portriatEnabledBtnX, portriatEnabledBtnY, portriatBtnWidth, portriatBtnHeight), string.Empty, portriatStyle))
            {
                if (portriatsEndabled == false)
                {
                    portriatsEndabled = true;
                    portriatsAtPosition = false;
                    portriatStyle = "PortriatsEnabled";
                }
                else
                {
                    portriatsEndabled = false;
                    portriatsAtPosition = false;
                    portriatStyle = "PortriatsDisabled";
                }
            }

            // Portraits stay drawn while the panel is moving, so when hiding they vanish only
            // after it reaches the lowered position.
            if (portriatsEndabled == true || portriatsAtPosition == false)
            {
                // Twenty fixed slots: indices 0 to 9 form the first row and 10 to 19 the second,
                // reusing the same x offsets via i - 10; members past index 19 get no portrait.
                for (int i = 0; i < 20; i++)
                {


                    if (i < memberList.Count)
                    {

                        // Each bar below divides by the max value; with a zero max, float division
                        // gives an infinite or NaN width rather than an exception.
                        int currentHealth = memberList[i].GetComponent<UnitBaseClass>().GetCurrentHealth();
                        int maxHealth = memberList[i].GetComponent<UnitBaseClass>().GetMaxHealth();

                        int currentStamina = memberList[i].GetComponent<UnitBaseClass>().GetCurrentStamina();
                        int maxStamina = memberList[i].GetComponent<UnitBaseClass>().GetMaxStamina();

                        float percentHealth =  ((float)currentHealth / maxHealth);

						// The highlight is drawn before the portrait button so the portrait paints
						// over its centre and only the frame shows.
						if (memberList[i].GetComponent<UnitBaseClass>().GetSelected() == true)
						{
							GUI.Box(new Rect(relativePortModifier[i] - 1.5f, port1PosVertical - 1.5f, portOverlayW, portOverlayH), string.Empty, "PortriatHighlight");
						}
						


						// Only first-row portraits react to clicks; second-row ones are drawn as
						// buttons but their result is ignored.
						if (i < 10)
						{
							// The button's style is the member's GameObject name, so each unit
							// class needs a style of that exact name, clone suffix included.
							if (GUI.Button(new Rect(relativePortModifier[i], port1PosVertical, portW, portH), NotNeeded, memberList[i].transform.name))
							{
								Vector3 pos;

								// Keeps the camera's height and puts it over the member, adding
								// the camera's localScale.z to the unit's z: a unit at x 12, z 30
								// with localScale.z 5 moves the camera to x 12, z 35.
								pos = new Vector3(memberList[i].transform.position.x, 
									               this.camera.transform.position.y, 
												   memberList[i].transform.position.z + this.camera.transform.localScale.z);
								this.camera.transform.position = pos;
							
							// Every member is cleared first so only one stays selected and no
							// stale movement or attack grid is left on screen.
							for (int j = 0; j < memberList.Count; j++)
							{
								memberList[j].GetComponent<UnitBaseClass>().NotSelected();
								memberList[j].GetComponent<UnitBaseClass>().ClearAction(); //Resets the click on movement
								memberList[j].GetComponent<UnitBaseClass>().RemoveAttackGrid(); //Removes the attack grid on change
								memberList[j].GetComponent<UnitBaseClass>().RemoveMovementGrid(); //Removes the movement grid on change
								// Each member needs a child named "0Scavenger" with a renderer;
								// FindChild returns null otherwise and the property access throws.
								foreach (Material material in memberList[j].transform.FindChild("0Scavenger").renderer.materials)
								{
									material.SetFloat("_Outline", 0);
								}
							}
							// The chosen member is selected, outlined through the material's
							// "_Outline" value and shown with its movement grid, the same steps
							// SelectUnit takes.
							memberList[i].GetComponent<UnitBaseClass>().Selected();
							foreach (Material material in memberList[i].transform.FindChild("0Scavenger").renderer.materials)
							{
								material.SetFloat("_Outline", 0.0005f);
							}
							memberList[i].transform.GetComponent<UnitBaseClass>().PlaySelect();

							memberList[i].GetComponent<UnitBaseClass>().DisplayMovementGrid(); //Display grid
							// SetTribeMember sets the name again from the transform and also
							// records playerUnit and closes the upgrade submenu.
							TribeMember = memberList[i].transform.name;
							SetTribeMember(memberList[i].transform);
						}

                            //STAMINA
                            GUI.Box(new Rect(relativePortModifier[i], port1PosVertical, portW * ((float)currentStamina / maxStamina), portH), string.Empty, "Stamina");
						    // Stamina, health and overlay are drawn at the same origin in that
						    // order, so the health bar paints over the stamina bar and the overlay
						    // frames both.
						    GUI.Box(new Rect(relativePortModifier[i], stamina1Y, portW, barHeight), currentStamina.ToString() + " / " + maxStamina.ToString(), "StamText");

						    //END STAMINA
						    //HEALTH
						    GUI.Box(new Rect(relativePortModifier[i], port1PosVertical, portW * ((float)currentHealth / maxHealth), portH), string.Empty, "Health");
						    // Bar width is portW times the health ratio: 6 of 10 with portW 71.3
						    // px gives a 42.8 px bar.
						    GUI.Box(new Rect(relativePortModifier[i], health1Y, portW, barHeight), currentHealth.ToString() + " / " + maxHealth.ToString(), "HealthText");

						    // The overlay goes on after the bars so its frame stays on top of
						    // them.
						    GUI.Box(new Rect(relativePortModifier[i], port1PosVertical, portW, portH), NotNeeded, "PortriatOverlay");
						    // Progress bars are picked by the member's GameObject name, so only
						    // Scavenger and Tinkerer clones show one, and only while the matching
						    // activity flag is set.
						    if (memberList[i].transform.name == "Scavenger(Clone)")
						    {
							    if (memberList[i].GetComponent<ScavengerClass>().GetScavenging() == true)
							    {
								    // Width is portW scaled by GetScavengeTime() / GetMaxTime();
								    // scavenging is checked first, so it wins if both flags are
								    // set.
								    GUI.Box(new Rect(relativePortModifier[i], port1PosVertical, portW * (memberList[i].GetComponent<ScavengerClass>().GetScavengeTime() / memberList[i].GetComponent<ScavengerClass>().GetMaxTime()), portH), string.Empty, "Progress");
							    }
							    else if (memberList[i].GetComponent<ScavengerClass>().GetUpgrading() == true)
							    {
								    GUI.Box(new Rect(relativePortModifier[i], port1PosVertical, portW * (memberList[i].GetComponent<ScavengerClass>().GetUpgradeTime() / memberList[i].GetComponent<ScavengerClass>().GetMaxTime()), portH), string.Empty, "Progress");
							    }
						    }
						    else if (memberList[i].transform.name == "Tinkerer(Clone)")
						    {
							    if (memberList[i].GetComponent<EngineerClass>().GetCrafting() == true)
							    {
								    // Crafting takes precedence over repairing, and repair
								    // progress uses its own maximum from GetMaxRepairTime.
								    GUI.Box(new Rect(relativePortModifier[i], port1PosVertical, portW * (memberList[i].GetComponent<EngineerClass>().GetBuildTime() / memberList[i].GetComponent<EngineerClass>().GetMaxTime()), portH), string.Empty, "Progress");
							    }
							    else if (memberList[i].GetComponent<EngineerClass>().GetRepairing() == true)
							    {
								    GUI.Box(new Rect(relativePortModifier[i], port1PosVertical, portW * (memberList[i].GetComponent<EngineerClass>().GetRepairTime() / memberList[i].GetComponent<EngineerClass>().GetMaxRepairTime()), portH), string.Empty, "Progress");
							    }
						    }
					    }//End 1st Row Portriats
					    else if (i >= 10)
					    {

						    // Second-row portraits are compact: no highlight, no click handling,
						    // no progress bar, and the numbers print inside the bars.
						    GUI.Button(new Rect(relativePortModifier[i - 10], port2PosVertical, portW, portH), NotNeeded, memberList[i].transform.name);

						    //Health and Stamina
						    //STAMINA
						    GUI.Box(new Rect(relativePortModifier[i - 10], port2PosVertical, portW * ((float)currentStamina / maxStamina), portH), currentStamina.ToString() + " / " + maxStamina.ToString(), "Stamina");
						    //HEALTH
						    GUI.Box(new Rect(relativePortModifier[i - 10], port2PosVertical, portW * ((float)currentHealth / maxHealth), portH), currentHealth.ToString() + " / " + maxHealth.ToString(), "Health");
						    // The overlay is drawn last so it frames the second-row bars.
						    GUI.Box(new Rect(relativePortModifier[i - 10], port2PosVertical, portW, portH), NotNeeded, "PortriatOverlay");
					    }


					}
					else
					{
						// Unused slots show a blank portrait with the same overlay, so the panel
						// keeps its full grid of cells.
						if (i < 10)
						{
							GUI.Box(new Rect(relativePortModifier[i], port1PosVertical, portW, portH), NotNeeded, "BlankPortriat");
							GUI.Box(new Rect(relativePortModifier[i], port1PosVertical, portW, portH), NotNeeded, "PortriatOverlay");
						}
						else if (i >= 10)
						{
							GUI.Box(new Rect(relativePortModifier[i - 10], port2PosVertical, portW, portH), NotNeeded, "BlankPortriat");
							GUI.Box(new Rect(relativePortModifier[i - 10], port2PosVertical, portW, portH), NotNeeded, "PortriatOverlay");
						}

					}
				}

            }


            // The bottom strip is drawn outside the portrait group, in screen coordinates, so it
            // does not slide with the panel.
            GUI.EndGroup();//Portriats End
			GUI.Box(new Rect(portriatsX, bottomBarY, portriatsWidth, bottomBarHeight), string.Empty, "BottomBar");
			// The action grid below is relative to the action bar's corner; every branch fills all
			// nine cells so the bar always shows a full grid.
			GUI.BeginGroup(new Rect(actionX, actionY, actionWidth, actionHeight), string.Empty, "ActionBar");
            //1366x768
            if (TribeMember == "Scavenger(Clone)")
            {
                // The Move and Attack results are ignored, and each is covered by a "Progress"
                // button in the same rect; their GUIContent tooltips still drive the hover
                // highlight and the tooltip text.
                if (upgrade == false)
                {
                    GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Move"), "MoveBtn");
                    GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
                    GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Attack"), "MeleeAttackBtn");
                    GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
                    // For a Scavenger the ability indices used here are 0 Recruit, 1 Scavenge, 2
                    // Tinkerer, 3 Marauder, 4 Bouncer, 5 Punk and 6 HotShot.
                    if (GUI.Button(new Rect(rightButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Recruit"), "RecruitBtn"))
                    {
						

                            // The guard and the action come from the same abilities entry, read
                            // once for the check and again for the call.
                            UnitBaseClass.Ability rec = playerUnit.GetComponent<UnitBaseClass>().abilities[0];

						if (rec.canExecute())
						{
							UnitBaseClass.Ability recruit = playerUnit.GetComponent<UnitBaseClass>().abilities[0];
							recruit.execute();
						}

                    }
					if (GUI.Button(new Rect(leftButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Scavenge"), "ScavengeBtn"))
                    {
                        UnitBaseClass.Ability sca = playerUnit.GetComponent<UnitBaseClass>().abilities[1];
                        if (sca.canExecute())
                        {
                            UnitBaseClass.Ability scavenge = playerUnit.GetComponent<UnitBaseClass>().abilities[1];
                            scavenge.execute();
                        }
						
                    }
					
					// Only switches the grid to the upgrade choices; the upgrade itself runs from
					// the chosen class button.
					if (GUI.Button(new Rect(middleButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Upgrade"), "UpgradeBtn"))
					{
						upgrade = true;
					}

					GUI.Button(new Rect(rightButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");

					GUI.Button(new Rect(leftButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
					GUI.Button(new Rect(middleButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
					GUI.Button(new Rect(rightButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				}
				else if (upgrade == true)
				{
                    // The choice is live only when the shown scrap and food meet Config's costs,
                    // at least one machete is held and current stamina equals Config's
                    // STAMINA_TOTAL exactly; these are the displayed copies, so food from a gain
                    // still floating as "+n" does not count yet.
                    if (scrap >= Config.CLASSES.SCAVENGER.LIGHT_MELEE_SCRAP_COST && food >= Config.CLASSES.SCAVENGER.LIGHT_MELEE_FOOD_COST && machete >= 1 && playerUnit.GetComponent<UnitBaseClass>().GetCurrentStamina() == Config.CLASSES.SCAVENGER.STAMINA_TOTAL)
                    {
					if (GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Marauder"), "MarauderBtn"))
					{
							UnitBaseClass.Ability mar = playerUnit.GetComponent<UnitBaseClass>().abilities[3];
							if (mar.canExecute())
							{
								UnitBaseClass.Ability marauder = playerUnit.GetComponent<UnitBaseClass>().abilities[3];
								marauder.execute();
							}
						// After a click the submenu closes and the name is cleared even when
						// canExecute refused, leaving the empty grid until a unit is selected
						// again; playerUnit itself is left unchanged.
						upgrade = false;
						TribeMember = string.Empty;
					}
                    }
                    else
                    {
                        // The unaffordable look is the same button plus a "Progress" cover in the
                        // same rect, with the click result ignored, so it still shows its tooltip
                        // on hover.
                        GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Marauder"), "MarauderBtn");
                        GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
                    }

                    // Same rule as Marauder but with the ranged costs and a nail gun; the button
                    // calls ability 5.
                    if (scrap >= Config.CLASSES.SCAVENGER.LIGHT_RANGED_SCRAP_COST && food >= Config.CLASSES.SCAVENGER.LIGHT_RANGED_FOOD_COST && nailGun >= 1 && playerUnit.GetComponent<UnitBaseClass>().GetCurrentStamina() == Config.CLASSES.SCAVENGER.STAMINA_TOTAL)
                    {
					if (GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Punk"), "PunkBtn"))
					{
							
							UnitBaseClass.Ability pun = playerUnit.GetComponent<UnitBaseClass>().abilities[5];
							if (pun.canExecute())
							{
								UnitBaseClass.Ability punk = playerUnit.GetComponent<UnitBaseClass>().abilities[5];
								punk.execute();
							}	
						upgrade = false;
						TribeMember = string.Empty;
					}
                    }
                    else
                    {
                        GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Punk"), "PunkBtn");
                        GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
                    }

                    // Heavy melee costs and a stomp sign are required; the button calls ability 4.
                    if (scrap >= Config.CLASSES.SCAVENGER.HEAVY_MELEE_SCRAP_COST && food >= Config.CLASSES.SCAVENGER.HEAVY_MELEE_FOOD_COST && stompSign >= 1 && playerUnit.GetComponent<UnitBaseClass>().GetCurrentStamina() == Config.CLASSES.SCAVENGER.STAMINA_TOTAL)
                    {
					if (GUI.Button(new Rect(rightButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Bouncer"), "BouncerBtn"))
					{
							UnitBaseClass.Ability bou = playerUnit.GetComponent<UnitBaseClass>().abilities[4];
							if (bou.canExecute())
							{
								UnitBaseClass.Ability bouncer = playerUnit.GetComponent<UnitBaseClass>().abilities[4];
								bouncer.execute();
							}
						upgrade = false;
						TribeMember = string.Empty;
					}
                    }
                    else
                    {
                        GUI.Button(new Rect(rightButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Bouncer"), "BouncerBtn");
                        GUI.Button(new Rect(rightButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
                    }

                    // Heavy ranged costs and a crossbow are required; the button calls ability 6.
                    if (scrap >= Config.CLASSES.SCAVENGER.HEAVY_RANGED_SCRAP_COST && food >= Config.CLASSES.SCAVENGER.HEAVY_RANGED_FOOD_COST && crossbow >= 1 && playerUnit.GetComponent<UnitBaseClass>().GetCurrentStamina() == Config.CLASSES.SCAVENGER.STAMINA_TOTAL)
                    {
					if (GUI.Button(new Rect(leftButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "HotShot"), "HotShotBtn"))
					{
							UnitBaseClass.Ability hot = playerUnit.GetComponent<UnitBaseClass>().abilities[6];
							if (hot.canExecute())
							{
								UnitBaseClass.Ability hotShot = playerUnit.GetComponent<UnitBaseClass>().abilities[6];
								hotShot.execute();
							}
						upgrade = false;
						TribeMember = string.Empty;
					}
                    }
                    else
                    {
                        GUI.Button(new Rect(leftButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "HotShot"), "HotShotBtn");
                        GUI.Button(new Rect(leftButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
                    }

                    // The Tinkerer upgrade uses Config's ENGINEER costs under the SCAVENGER
                    // section and a toolbox, and calls ability 2.
                    if (scrap >= Config.CLASSES.SCAVENGER.ENGINEER_SCRAP_COST && food >= Config.CLASSES.SCAVENGER.ENGINEER_FOOD_COST && toolBox >= 1 && playerUnit.GetComponent<UnitBaseClass>().GetCurrentStamina() == Config.CLASSES.SCAVENGER.STAMINA_TOTAL)
                    {
					if (GUI.Button(new Rect(middleButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Tinkerer"), "TinkererBtn"))
					{
							UnitBaseClass.Ability tin = playerUnit.GetComponent<UnitBaseClass>().abilities[2];
							if (tin.canExecute())
							{
								UnitBaseClass.Ability tinkerer = playerUnit.GetComponent<UnitBaseClass>().abilities[2];
								tinkerer.execute();
							}
						upgrade = false;
						TribeMember = string.Empty;
					}
                    }
                    else
                    {
                        GUI.Button(new Rect(middleButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Tinkerer"), "TinkererBtn");
                        GUI.Button(new Rect(middleButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
                    }

					
					GUI.Button(new Rect(rightButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");

					// Back only closes the submenu; TribeMember and the selection are kept.
					if (GUI.Button(new Rect(leftButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Back"), "BackBtn"))
					{
						upgrade = false;
					}
					
					GUI.Button(new Rect(middleButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
					GUI.Button(new Rect(rightButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				}
			}
			else if (TribeMember == "Tinkerer(Clone)")
			{
				// The Tinkerer grid has two submenus; if both flags were set, craft is shown
				// because it is tested first.
				if (craft == false && lights == false)
				{
					GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Move"), "MoveBtn");
					GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
					GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Attack"), "MeleeAttackBtn");
					GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
					// For a Tinkerer the indices used here are 0 Recruit, 1 both light buttons, 2
					// ToolBox, 3 Machete, 4 StompSign, 5 NailGun and 6 CrossBow.
					if (GUI.Button(new Rect(rightButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Recruit"), "RecruitBtn"))
					{
						UnitBaseClass.Ability rec = playerUnit.GetComponent<UnitBaseClass>().abilities[0];
						if (rec.canExecute())
						{
							UnitBaseClass.Ability recruit = playerUnit.GetComponent<UnitBaseClass>().abilities[0];
							recruit.execute();
						}
					}
					// Craft and Lights only open their submenus; no ability runs from these two
					// buttons.
					if (GUI.Button(new Rect(leftButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Craft"), "CraftBtn"))
					{
						craft = true;
					}
					if (GUI.Button(new Rect(middleButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Lights"), "LightBtn"))
					{
						lights = true;
					}
					GUI.Button(new Rect(rightButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");

					GUI.Button(new Rect(leftButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
					GUI.Button(new Rect(middleButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
					GUI.Button(new Rect(rightButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				}
				else if (craft == true)
				{
                    // Crafting checks only the shown scrap against Config's cost and full stamina;
                    // no food or item is required.
                    if (scrap >= Config.CLASSES.ENGINEER.MACHETE_COST && playerUnit.GetComponent<UnitBaseClass>().GetCurrentStamina() == Config.CLASSES.ENGINEER.STAMINA_TOTAL)
                    {
					if (GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Machete"), "MacheteBtn"))
					{
							UnitBaseClass.Ability mache = playerUnit.GetComponent<UnitBaseClass>().abilities[3];
							if (mache.canExecute())
							{
								UnitBaseClass.Ability machete = playerUnit.GetComponent<UnitBaseClass>().abilities[3];
								machete.execute();
							}
						craft = false;
					}
                    }
                    else
                    {
                        GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Machete"), "MacheteBtn");
                        GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
                    }

                    // NailGun compares against Config's NAILGUN_COST and calls ability 5.
                    if (scrap >= Config.CLASSES.ENGINEER.NAILGUN_COST && playerUnit.GetComponent<UnitBaseClass>().GetCurrentStamina() == Config.CLASSES.ENGINEER.STAMINA_TOTAL)
                    {
					if (GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "NailGun"), "NailGunBtn"))
					{
							UnitBaseClass.Ability nail = playerUnit.GetComponent<UnitBaseClass>().abilities[5];
							if (nail.canExecute())
							{
								UnitBaseClass.Ability nailGun = playerUnit.GetComponent<UnitBaseClass>().abilities[5];
								nailGun.execute();
							}
						craft = false;
					}
                    }
                    else
                    {
                        GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "NailGun"), "NailGunBtn");
                        GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
                    }
                    // StompSign compares against Config's BATTLE_AXE_COST and calls ability 4.
                    if (scrap >= Config.CLASSES.ENGINEER.BATTLE_AXE_COST && playerUnit.GetComponent<UnitBaseClass>().GetCurrentStamina() == Config.CLASSES.ENGINEER.STAMINA_TOTAL)
                    {
					if (GUI.Button(new Rect(rightButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "StompSign"), "StompSignBtn"))
					{
							UnitBaseClass.Ability stomp = playerUnit.GetComponent<UnitBaseClass>().abilities[4];
							if (stomp.canExecute())
							{
								UnitBaseClass.Ability stopmSign = playerUnit.GetComponent<UnitBaseClass>().abilities[4];
								stopmSign.execute();
							}
						craft = false;
					}
                    }
                    else
                    {
                        GUI.Button(new Rect(rightButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "StompSign"), "StompSignBtn");
                        GUI.Button(new Rect(rightButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
                    }

                    // CrossBow compares against Config's CROSSBOW_COST and calls ability 6.
                    if (scrap >= Config.CLASSES.ENGINEER.CROSSBOW_COST && playerUnit.GetComponent<UnitBaseClass>().GetCurrentStamina() == Config.CLASSES.ENGINEER.STAMINA_TOTAL)
                    {
					if (GUI.Button(new Rect(leftButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "CrossBow"), "CrossBowBtn"))
					{
							UnitBaseClass.Ability cros = playerUnit.GetComponent<UnitBaseClass>().abilities[6];
							if (cros.canExecute())
							{
								UnitBaseClass.Ability crossBow = playerUnit.GetComponent<UnitBaseClass>().abilities[6];
								crossBow.execute();
							}
						craft = false;
					}
                    }
                    else
                    {
                        GUI.Button(new Rect(leftButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "CrossBow"), "CrossBowBtn");
                        GUI.Button(new Rect(leftButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
                    }

                    // ToolBox compares against Config's WRENCH_COST and calls ability 2.
                    if (scrap >= Config.CLASSES.ENGINEER.WRENCH_COST && playerUnit.GetComponent<UnitBaseClass>().GetCurrentStamina() == Config.CLASSES.ENGINEER.STAMINA_TOTAL)
                    {
					if (GUI.Button(new Rect(middleButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "ToolBox"), "ToolBoxBtn"))
					{
							UnitBaseClass.Ability tool = playerUnit.GetComponent<UnitBaseClass>().abilities[2];
							if (tool.canExecute())
							{
								UnitBaseClass.Ability toolBox = playerUnit.GetComponent<UnitBaseClass>().abilities[2];
								toolBox.execute();
							}
						craft = false;
					}
                    }
                    else
                    {
                        GUI.Button(new Rect(middleButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "ToolBox"), "ToolBoxBtn");
                        GUI.Button(new Rect(middleButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
                    }
					
					GUI.Button(new Rect(rightButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");

					// Back leaves the craft submenu without running anything.
					if (GUI.Button(new Rect(leftButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Back"), "BackBtn"))
					{
						craft = false;
					}
					GUI.Button(new Rect(middleButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
					GUI.Button(new Rect(rightButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				}
				else if (lights == true)
				{
                    // The On button's scrap check is the literal 3 rather than a Config value.
                    if (scrap >= 3 && playerUnit.GetComponent<UnitBaseClass>().GetCurrentStamina() == Config.CLASSES.ENGINEER.STAMINA_TOTAL)
                    {
					if (GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "On"), "OnBtn"))
					{
							UnitBaseClass.Ability on = playerUnit.GetComponent<UnitBaseClass>().abilities[1];
							if (on.canExecute())
							{
								UnitBaseClass.Ability onBtn = playerUnit.GetComponent<UnitBaseClass>().abilities[1];
								onBtn.execute();
							}
						lights = false;
					}
                    }
                    else
                    {
                        GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "On"), "OnBtn");
                        GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
                    }

                    // Off needs only full stamina, with no scrap check, and calls the same
                    // abilities[1] entry as On.
                    if (playerUnit.GetComponent<UnitBaseClass>().GetCurrentStamina() == Config.CLASSES.ENGINEER.STAMINA_TOTAL)
                    {
					if (GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Off"), "OffBtn"))
					{
							UnitBaseClass.Ability off = playerUnit.GetComponent<UnitBaseClass>().abilities[1];
							if (off.canExecute())
							{
								UnitBaseClass.Ability offBtn = playerUnit.GetComponent<UnitBaseClass>().abilities[1];
								offBtn.execute();
							}
						lights = false;
					}
                    }
                    else
                    {
                        GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Off"), "OffBtn");
                        GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
                    }

					GUI.Button(new Rect(rightButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
					GUI.Button(new Rect(leftButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
					GUI.Button(new Rect(middleButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
					GUI.Button(new Rect(rightButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");

					// Back leaves the lights submenu; the lights flag is also cleared after either
					// light button is pressed.
					if (GUI.Button(new Rect(leftButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Back"), "BackBtn"))
					{
						lights = false;
					}
					GUI.Button(new Rect(middleButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
					GUI.Button(new Rect(rightButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				}
			}
            //If a marauder
			else if (TribeMember == "Marauder(Clone)" || TribeMember == "Bouncer(Clone)")
			{
				// Marauder and Bouncer share one grid: Move and Attack are display-only, Recruit
				// calls ability 0 and every other cell is empty.
				GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Move"), "MoveBtn");
				GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
				GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Attack"), "MeleeAttackBtn");
				GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight),string.Empty, "Progress");
				if (GUI.Button(new Rect(rightButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Recruit"), "RecruitBtn"))
				{
					UnitBaseClass.Ability rec = playerUnit.GetComponent<UnitBaseClass>().abilities[0];
					if (rec.canExecute())
					{
						UnitBaseClass.Ability recruit = playerUnit.GetComponent<UnitBaseClass>().abilities[0];
						recruit.execute();
					}
				}
				GUI.Button(new Rect(leftButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(middleButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(rightButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(leftButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(middleButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(rightButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
			}
            //if a punk
			else if (TribeMember == "Punk(Clone)" || TribeMember == "HotShot(Clone)")
			{
				// Punk and HotShot share the same layout; their Attack button also uses the
				// "MeleeAttackBtn" style.
				GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Move"), "MoveBtn");
				GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
				GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Attack"), "MeleeAttackBtn");
				GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "Progress");
				if (GUI.Button(new Rect(rightButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), new GUIContent(string.Empty, "Recruit"), "RecruitBtn"))
				{
					UnitBaseClass.Ability rec = playerUnit.GetComponent<UnitBaseClass>().abilities[0];
					if (rec.canExecute())
					{
						// Calling through the list entry is equivalent to the copy-then-call form
						// used in the other branches.
						playerUnit.GetComponent<UnitBaseClass>().abilities[0].execute();
					}
				}
				GUI.Button(new Rect(leftButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(middleButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(rightButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(leftButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(middleButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(rightButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
			}
			//IF any not one of set classes
			else
			{
				// Reached for an empty TribeMember or any name not listed above, such as after an
				// upgrade clears it.
				GUI.Button(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(rightButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(leftButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(middleButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(rightButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(leftButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(middleButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
				GUI.Button(new Rect(rightButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), NotNeeded, "EmptyBtn");
			}

			//tooltip highlight
			if (GUI.tooltip == "Move" || GUI.tooltip == "Marauder" || GUI.tooltip == "Machete" || GUI.tooltip == "On")
			{
				// GUI.tooltip holds the tooltip of the control under the mouse among those drawn
				// so far, so this block must follow the buttons; each name group maps to the grid
				// cell where those buttons sit, and empty cells carry no tooltip so they never
				// highlight.
				GUI.Box(new Rect(leftButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "HighLight");
			}
			else if (GUI.tooltip == "Attack" || GUI.tooltip == "Punk" || GUI.tooltip == "NailGun" || GUI.tooltip == "Off")
			{
				GUI.Box(new Rect(middleButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "HighLight");
			}
			else if (GUI.tooltip == "Recruit" || GUI.tooltip == "Bouncer" || GUI.tooltip == "StompSign")
			{
				GUI.Box(new Rect(rightButtonPosHorizontal, topButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "HighLight");
			}
			else if (GUI.tooltip == "HotShot" || GUI.tooltip == "Scavenge" || GUI.tooltip == "Craft" || GUI.tooltip == "CrossBow")
			{
				GUI.Box(new Rect(leftButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "HighLight");
			}
			else if (GUI.tooltip == "Tinkerer" || GUI.tooltip == "Upgrade" || GUI.tooltip == "Lights" || GUI.tooltip == "ToolBox")
			{
				GUI.Box(new Rect(middleButtonPosHorizontal, middleButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "HighLight");
			}
            else if (GUI.tooltip == "Back")
            {
                // Back always sits in the bottom-left cell, whichever submenu is open.
                GUI.Box(new Rect(leftButtonPosHorizontal, bottomButtonPosVertical, buttonWidth, buttonHeight), string.Empty, "HighLight");
            }
			//End tooltip highlight
			
			//Action bar end
			GUI.EndGroup();

            // Bases are found by tag on every GUI call; the block is skipped only when no object
            // carries the PlayerOneBase tag.
            GameObject baseStorage = GameObject.FindGameObjectWithTag("PlayerOneBase");


            if (baseStorage != null)
            {
                // The host treats PlayerOneBase as its own and draws it on the "Base" row, with
                // PlayerTwoBase on the enemy row; other peers get the two rows the other way
                // round.
                if (Network.peerType == NetworkPeerType.Server)
                {
                    if(baseStorage.GetComponent<HomeBaseScript>().isDying() == true)
                    {
                      
						// Bar width is actionWidth times the remaining time over 15: 7.5 remaining
						// at 285 px wide gives about 143 px, and it is drawn only while the base
						// reports it is dying.
						GUI.Box(new Rect(0.0f, baseY, actionWidth * (baseStorage.GetComponent<HomeBaseScript>().GetTimeRemaining() / 15f), baseHeight), string.Empty, "Base");
                        

                    }
                    // The same variable is reused for the second base.
                    baseStorage = GameObject.FindGameObjectWithTag("PlayerTwoBase");
                    if(baseStorage.GetComponent<HomeBaseScript>().isDying() == true)
                    {

						GUI.Box(new Rect(0.0f, enemyBaseY, actionWidth * (baseStorage.GetComponent<HomeBaseScript>().GetTimeRemaining() / 15f), baseHeight), string.Empty, "EnemyBase");
                       

                    }
                }
                else
                {
                    if(baseStorage.GetComponent<HomeBaseScript>().isDying() == true)
                    {
                       

						// On a non-host peer the PlayerOneBase countdown goes on the enemy row.
						GUI.Box(new Rect(0.0f, enemyBaseY, actionWidth * (baseStorage.GetComponent<HomeBaseScript>().GetTimeRemaining() / 15f), baseHeight), string.Empty, "EnemyBase");

                    }

                    baseStorage = GameObject.FindGameObjectWithTag("PlayerTwoBase");
                    if(baseStorage.GetComponent<HomeBaseScript>().isDying() == true)
                    {
                       
                		// On a non-host peer the PlayerTwoBase countdown goes on the own-base row.
                		GUI.Box(new Rect(0.0f, baseY, actionWidth * (baseStorage.GetComponent<HomeBaseScript>().GetTimeRemaining() / 15f), baseHeight), string.Empty, "Base");
                    }
                }

            }

            // An empty framed group the size of the action bar at the bottom-left, giving the
            // minimap its border.
            GUI.BeginGroup(new Rect(0.0f, actionY, actionWidth, actionHeight), string.Empty, "MiniMap");
            GUI.EndGroup();

            // The resource bar group starts at the screen's top-left corner, so its inner x
            // offsets equal screen x.
            GUI.BeginGroup(new Rect(0.0f, 0.0f, resourceBarWidth, resourceBarHeight), string.Empty, "ResourceBar");
			// resourceWidth is negative, about -49.3 px at 1366 wide, so these rects have a
			// negative width measured from their x position.
			GUI.TextArea(new Rect(foodPos, 13.0f, resourceWidth, resourceHeight), food.ToString(), "Food");
            // The divisor is the literal 10, not a value read from anywhere.
            GUI.TextArea(new Rect(populationPos, 13.0f, resourceWidth, resourceHeight), population.ToString() + " / " + 10.ToString(), "Population");
			GUI.TextArea(new Rect(scrapPos, 13.0f, resourceWidth, resourceHeight), scrap.ToString(), "Scrap");
            GUI.TextArea(new Rect(machetePos, 13.0f, resourceWidth, resourceHeight), machete.ToString(), "Machete");
            GUI.TextArea(new Rect(stompSignPos, 13.0f, resourceWidth, resourceHeight), stompSign.ToString(), "StompSign");
			GUI.TextArea(new Rect(nailgunPos, 13.0f, resourceWidth, resourceHeight), nailGun.ToString(), "NailGun");
			GUI.TextArea(new Rect(crossbowPos, 13.0f, resourceWidth, resourceHeight), crossbow.ToString(), "CrossBow");
			GUI.TextArea(new Rect(toolboxPos, 13.0f, resourceWidth, resourceHeight), toolBox.ToString(), "ToolBox");

			// Pads each part to two digits: 3 minutes 7 seconds shows "03:07", 12 minutes 5
			// seconds shows "12:05".
			if (minutes < 10 & seconds < 10)
			{
                GUI.Label(new Rect(timerPos, timeYPos, 40, resourceHeight + 5), "0" + minutes.ToString() + ":0" + seconds.ToString(), "Time");
			}
			else if(seconds < 10)
			{
                GUI.Label(new Rect(timerPos, timeYPos, 40, resourceHeight + 5), minutes.ToString() + ":0" + seconds.ToString(), "Time");

			}
			else if(minutes < 10)
			{
                GUI.Label(new Rect(timerPos, timeYPos, 40, resourceHeight + 5), "0" + minutes.ToString() + ":" + seconds.ToString(), "Time");
			}
			else
			{
                GUI.Label(new Rect(timerPos, timeYPos, 40, resourceHeight + 5), minutes.ToString() + ":" + seconds.ToString(), "Time");
			}

			// Closes the resource bar group; the tooltip and options below are in screen
			// coordinates again.
			GUI.EndGroup();




			//TOOL TIPS
			if (toolTipsEnabled == true)
			{
				// Tooltip texts are literals and are not read from Config, so a cost changed in
				// Config needs the matching string changed here as well.
				if (GUI.tooltip == "Move")
				{
					// Move and Attack texts vary by class; a name outside these six gets no text.
					if (TribeMember == "Scavenger(Clone)") {
						GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "MOVE\n\nMove the selected unit to a desired destination. Costs" +
							" the Scavenger 1 stamina to move 1 space.", "ToolTips");
					}
					else if (TribeMember == "Marauder(Clone)") {
						GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "MOVE\n\nMove the selected unit to a desired destination. Costs" +
							" the Marauder 2 stamina to move 1 space.", "ToolTips");
					}
					else if (TribeMember == "Bouncer(Clone)") {
						GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "MOVE\n\nMove the selected unit to a desired destination. Costs" +
							" the Bouncer 4 stamina to move 1 space.", "ToolTips");
					}
					else if (TribeMember == "Punk(Clone)") {
						GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "MOVE\n\nMove the selected unit to a desired destination. Costs" +
							" the Punk 2 stamina to move 1 space.", "ToolTips");
					}
					else if (TribeMember == "HotShot(Clone)") {
						GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "MOVE\n\nMove the selected unit to a desired destination. Costs" +
							" the HotShot 3 stamina to move 1 space.", "ToolTips");
					}
					else if (TribeMember == "Tinkerer(Clone)") {
						GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "MOVE\n\nMove the selected unit to a desired destination. Costs" +
							" the Tinkerer 3 stamina to move 1 space.", "ToolTips");
					}
				}
				else if (GUI.tooltip == "Attack") {
					if (TribeMember == "Scavenger(Clone)") {
						GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "ATTACK\n\nAttack the selected target for 2" + 
							" damage, costing 5 stamina.", "ToolTips");
					}
					else if (TribeMember == "Marauder(Clone)") {
						GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "ATTACK\n\nAttack the selected target for 3" + 
							" damage, costing 4 stamina.", "ToolTips");
					}
					else if (TribeMember == "Bouncer(Clone)") {
						GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "ATTACK\n\nAttack the selected target for 6" +
							" damage, costing 9 stamina.", "ToolTips");
					}
					else if (TribeMember == "Punk(Clone)") {
						GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "ATTACK\n\nAttack the selected target for 2" +
							" damage, costing 4 stamina. At a range of 2" +
							" - 6 spaces.", "ToolTips");
					}
					else if (TribeMember == "HotShot(Clone)") {
						GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "ATTACK\n\nAttack the selected target for 5" +
							" damage, costing 7 stamina. At a range of 2" +
							" - 8 spaces", "ToolTips");
					}
					else if (TribeMember == "Tinkerer(Clone)") {
						GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "ATTACK\n\nAttack the selected target for 3" +
							" damage, costing 7 stamina.", "ToolTips");
					}
				}
				else if (GUI.tooltip == "Recruit") {
					// Recruit shares one text for every class that has the button.
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "RECRUIT\n\nRecruit the nearest survivor to your team. Costs " +
						"3 Stamina, and 2 food.", "ToolTips");
				}
				else if (GUI.tooltip == "Scavenge") {
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "SCAVENGE\n\nScavenge a building to find scrap, food and/or weapons. Costs " +
						"8 stamina.", "ToolTips");
				}
				else if (GUI.tooltip == "Upgrade") {
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "UPGRADE\n\nUpgrade the selected scavenger to a new unit. Must be in" +
						" the base to upgrade.", "ToolTips");
				}
				else if (GUI.tooltip == "Craft") {
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "CRAFT\n\nCraft a weapon of your choice costing scrap and " + 
						"12 stamina.", "ToolTips");
				}
				else if (GUI.tooltip == "Lights") {
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "LIGHTS\n\nAllows the tinkerer to turn the lights on or off. Costs " + 
						"12 stamina.", "ToolTips");
				}
				else if (GUI.tooltip == "Back") {
					// The Back text starts with two blank lines where the other tooltips put a
					// title.
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "\n\nReturn to the previous actions menu.", "ToolTips");
				}
				else if (GUI.tooltip == "Marauder") {
					// Upgrade texts quote costs, the required weapon and a duration for each
					// class.
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "MARAUDER\n\nUpgrade to the marauder. Costs 500" +
						" scrap, 5 food, 1 Machete, and 8 stamina. Takes " + 
						"5 seconds.", "ToolTips");
				}
				else if (GUI.tooltip == "Bouncer") {
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "BOUNCER\n\nUpgrade to the Bouncer class. Costs 1200" +
						" scrap, 8 food, 1 StompSign, and 8 stamina. Takes " + 
						"8 seconds.", "ToolTips");
				}
				else if (GUI.tooltip == "Punk") {
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "PUNK\n\nUpgrade to the Punk class. Costs 800 scrap, "
						+ "5 food, 1 NailGun, and 8 stamina. Takes " + 
						"5 seconds.", "ToolTips");
				}
				else if (GUI.tooltip == "HotShot") {
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "HOTSHOT\n\nUpgrade to the HotShot class. Costs 1500" +
						" scrap, 8 food, 1 CrossBow, and 8 Stamina. Takes " + 
						"8 seconds.", "ToolTips");
				}
				else if (GUI.tooltip == "Tinkerer") {
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "TINKERER\n\nUpgrade to the Tinkerer class. Costs 2000" +
						" scrap, 10 food, 1 ToolBox, and 8 stamina. Takes " + 
						"10 seconds.", "ToolTips");
				}
				else if (GUI.tooltip == "Machete") {
					// Craft texts name the class each weapon unlocks, its scrap cost and its
					// duration.
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "MACHETE\n\nCraft a Machete to allow a Scavenger to upgrade to the Marauder class. Costs " + 
						"500 scrap, 12 stamina, and takes " + 
						"3 seconds.", "ToolTips");
				}
				else if (GUI.tooltip == "StompSign") {
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "STOMPSIGN\n\nCraft a StompSign to allow a Scavenger to upgrade to the Bouncer class. Costs " +
						"1200 scrap, 12 stamina, and takes " + 
						"5 seconds.", "ToolTips");
				}
				else if (GUI.tooltip == "NailGun") {
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "NAILGUN\n\nCraft a NailGun to allow a Scavenger to upgrade to the Punk class. Costs " +
						"600 scrap, 12 stamina, and takes " + 
						"4 seconds.", "ToolTips");
				}
				else if (GUI.tooltip == "CrossBow") {
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "CROSSBOW\n\nCraft a CrossBow to allow a Scavenger to upgrade to the HotShot class. Costs " +
						"1000 scrap, 12 stamina, and takes " + 
						"7 seconds.", "ToolTips");
				}
				else if (GUI.tooltip == "ToolBox") {
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "TOOLBOX\n\nCraft a ToolBox to allow a Scavenger to upgrade to the Tinkerer class. Costs " +
						"2000 scrap, 12 stamina, and takes " + 
						"10 seconds.", "ToolTips");
				}
				else if (GUI.tooltip == "On") {
					// The On text is printed exactly as written, including its "x seconds".
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "ON\n\nThe Tinkerer can turn the light on at the cost of 12" +
						" stamina. The light will stay on for x seconds.", "ToolTips");
				}
				else if (GUI.tooltip == "Off") {
					GUI.TextField(new Rect(tooltipX, tooltipY, tooltipWidth, tooltipHeight), "OFF\n\nThe Tinkerer can turn a light off which will allow it to be turned back on at a later time. This costs " +
						"12 stamina.", "ToolTips");
				}
			}
			//END TOOLTIPS

            #region Options
			if (options == true)
			{
				// The overlay group covers the whole screen and is drawn after the rest of the
				// HUD, so it paints over everything else.
				GUI.BeginGroup(new Rect(0.0f, 0.0f, screenWidth, screenHeight), string.Empty, "Options");
				
				//Title-------------
				GUI.Label(new Rect(titleX, titleY, 0, 0), "Options", "label");
				//------------------

				//Master volume
				GUI.Label(new Rect(ipTxtX, optionsMVY, ipTxtWidth, optionHeight), "Master Volume", "label");

				// The master slider's y is ipTxtY while its label uses optionsMVY; both are
				// fractions of screen height, so they stay aligned across resolutions.
				masterVolume = GUI.HorizontalSlider(new Rect(ipTFX, ipTxtY, ipTFWidth, optionHeight), masterVolume, 100, 0);

				//Music
				GUI.Label(new Rect(ipTxtX, optionsMY, ipTxtWidth, optionHeight), "Music", "label");
				// Music uses ipTxtHeight as its slider height, the others use optionHeight.
				musicVolume = GUI.HorizontalSlider(new Rect(ipTFX, portY, ipTFWidth, ipTxtHeight), musicVolume, 100, 0);

				//SFX  ------------------
				GUI.Label(new Rect(ipTxtX, optionsSEY, ipTxtWidth, optionHeight), "Sound Effects", "label");
				sFXVolume = GUI.HorizontalSlider(new Rect(ipTFX, sFXY, ipTFWidth, optionHeight), sFXVolume, 100, 0);

				//screenRes resolutions
				if (GUI.Button(new Rect(screenResX, screenResY, scrollBtnWidth, scrollBtnHeight), Screen.width.ToString() + " x " + Screen.height.ToString(), "SmallButtons2"))
				{
					// Only flips the list flag; Update does the opening and closing animation
					// through curHeight.
					if (screenRes == true)
					{
						screenRes = false;
					}
					else
					{
						screenRes = true;
					}
				}


				// The scroll view is drawn only while open; when closing, curHeight shrinks unseen
				// in Update.
				if (screenRes == true)
				{
					// The viewport is svWidth by curHeight over a 500 by 1000 content area;
					// passing screenRes, which is true here, forces both scrollbars to show.
					scrollPos = GUI.BeginScrollView(new Rect(scrollX, scrollY, svWidth, curHeight), scrollPos, new Rect(0, 0, 500, 1000), screenRes, screenRes);

					if (GUI.Button(new Rect(0.0f, 0.0f, scrollBtnWidth, scrollBtnHeight), "1920 x 1080", "SmallButtons1"))
					{
						// SetResolution keeps the current fullscreen choice; once the new size
						// takes effect, Update notices it and recomputes the layout, and the list
						// closes at once.
						Screen.SetResolution(1920, 1080, fullscreen);
						screenRes = false;
					}
					if (GUI.Button(new Rect(0.0f, res1BtnY, scrollBtnWidth, scrollBtnHeight), "1366 x 768", "SmallButtons2"))
					{
						Screen.SetResolution(1366, 768, fullscreen);
						screenRes = false;
					}
					if (GUI.Button(new Rect(0.0f, res2BtnY, scrollBtnWidth, scrollBtnHeight), "1280 x 1024", "SmallButtons3"))
					{
						Screen.SetResolution(1280, 1024, fullscreen);
						screenRes = false;
					}
					if (GUI.Button(new Rect(0.0f, res3BtnY, scrollBtnWidth, scrollBtnHeight), "1280 x 800", "SmallButtons4"))
					{
						Screen.SetResolution(1280, 800, fullscreen);
						screenRes = false;
					}
					if (GUI.Button(new Rect(0.0f, res4BtnY, scrollBtnWidth, scrollBtnHeight), "1024 x 768", "SmallButtons1"))
					{
						Screen.SetResolution(1024, 768, fullscreen);
						screenRes = false;
					}
					if (GUI.Button(new Rect(0.0f, res5BtnY, scrollBtnWidth, scrollBtnHeight), "800 x 600", "SmallButtons2"))
					{
						Screen.SetResolution(800, 600, fullscreen);
						screenRes = false;
					}

					GUI.EndScrollView();
				}

				//fullScreen--------------------------
				GUI.Label(new Rect(ipTxtX, screenResY, fullScreenTxtWidth, fullScreenTxtHeight), "Full Screen", "label");
				// Flips the local flag and Screen.fullScreen together so the selected marker drawn
				// below matches the mode.
				if (GUI.Button(new Rect(fullScreenBtnX, fullScreenBtnY, fullScreenBtnWidth, fullScreenBtnHeight), string.Empty, "SmallButtons1"))
				{
					if (fullscreen == true)
					{
						fullscreen = false;
						Screen.fullScreen = false;
					}
					else
					{
						fullscreen = true;
						Screen.fullScreen = true;
					}
				}

				//back btn
				if (GUI.Button(new Rect(backBtnX, backBtnY, scrollBtnWidth, scrollBtnHeight), "Back", "SmallButtons1"))
				{
					// Closing the overlay also closes the resolution list, so it reopens
					// collapsed.
					options = false;
					screenRes = false;
				}

				if (fullscreen == true)
				{
					// Drawn after the button so the selected marker sits on top of it.
					GUI.Box(new Rect(fullScreenBtnX, fullScreenBtnY, fullScreenBtnWidth, fullScreenBtnHeight), string.Empty, "btnSelected");
				}
				//Forfeit
				if (GUI.Button(new Rect(forefeitBtnX, backBtnY, scrollBtnWidth, scrollBtnHeight), "Forfeit", "SmallButtons2"))
				{
					// Marks the loss as a forfeit before ending the game as not won; the next
					// OnGUI call then takes the game-over branch.
					gameOver.setForfeit(true);
					gameOver.GameOver(false);
				}

				GUI.EndGroup();
            }
            #endregion
        }
        else //Game is over
        {
            // Runs on every GUI call once the game is over; after the first call no MiniMapCamera
            // is found.
            Destroy(GameObject.Find("MiniMapCamera"));
            // Both results share the same layout and button and differ only in the box style.
            if (gameOver.DidWin())
            {
                GUI.BeginGroup(new Rect(0.0f, 0.0f, Screen.width, Screen.height));
                GUI.Box(new Rect(endScreenX, endScreenY, endScreenWidth, endScreenHeight), string.Empty, "Winner");
                if (GUI.Button(new Rect(endButtonX, endButtonY, endButtonWidth, endButtonHeight), "Continue", "EndButton"))
                {
                    // Restores normal time before leaving, then drops the network connection and
                    // loads scene 0.
                    Time.timeScale = 1;
                    Network.Disconnect();
                    Application.LoadLevel(0);
                    //Code To reload to main menu
                }
                GUI.EndGroup();
            }
            else
            {
                GUI.BeginGroup(new Rect(0.0f, 0.0f, Screen.width, Screen.height));
                GUI.Box(new Rect(endScreenX, endScreenY, endScreenWidth, endScreenHeight), string.Empty, "Looser");
                if (GUI.Button(new Rect(endButtonX, endButtonY, endButtonWidth, endButtonHeight), "Continue", "EndButton"))
                {
                    Time.timeScale = 1;
                    Network.Disconnect();
                    Application.LoadLevel(0);
                    //Code To reload to main menu 
                }
                GUI.EndGroup();
            }
        }


        //+modifiers
        if (scrapAdded)
        {
            // Gain labels are drawn outside any group, in screen coordinates starting at maxY; the
            // scrap label adds 10 px to the flipped width, so at 1366 wide it is about 59 px wide
            // against 49 px for the others.
            GUI.Label(new Rect(scrapPos, scrapY, resourceWidth * -1 + 10, resourceHeight), "+" + scrapAdd, "label");
            // Moves up 0.25 px per OnGUI call, so from 50 it clears after 200 calls.
            scrapY -= 0.25f;
            if (scrapY <= 0)
            {
                scrapAdded = false;
                // Re-syncing here makes the shown count catch up with the total exactly when the
                // label disappears.
                scrap = resources.GetScrapCount();
                scrapY = maxY;
            }
        }

        if (foodAdded)
        {
			// The food label follows the same cycle as scrap and shows the latest foodAdd.
			GUI.Label(new Rect(foodPos, foodY, resourceWidth * -1, resourceHeight), "+" + foodAdd, "label");
            foodY -= 0.25f;
            if (foodY <= 0)
            {
                foodAdded = false;
                food = resources.GetFoodCount();
                foodY = maxY;
            }
        }

        if (macheteAdded)
        {
			// Weapon labels always read "+1" and re-sync their count when they reach the top.
			GUI.Label(new Rect(machetePos, macheteY, resourceWidth * -1, resourceHeight), "+1", "label");
            macheteY -= 0.25f;
            if (macheteY <= 0)
            {
                macheteAdded = false;
                machete = resources.GetMacheteCount();
                macheteY = maxY;
            }
        }

        if (stompSignAdded)
        {
			// The stomp sign count re-syncs from GetBattleAxeCount.
			GUI.Label(new Rect(stompSignPos, stompSignY, resourceWidth * -1, resourceHeight), "+1", "label");
            stompSignY -= 0.25f;
            if (stompSignY <= 0)
            {
                stompSignAdded = false;
                stompSign = resources.GetBattleAxeCount();
                stompSignY = maxY;
            }
        }

        if (crossbowAdded)
        {
			// The crossbow label uses crossBowY with its own cycle.
			GUI.Label(new Rect(crossbowPos, crossBowY, resourceWidth * -1, resourceHeight), "+1", "label");
            crossBowY -= 0.25f;
            if (crossBowY <= 0)
            {
                crossbowAdded = false;
                crossbow = resources.GetCrossbowCount();
                crossBowY = maxY;
            }
        }

        if (nailGunAdded)
        {
			// The nail gun label re-syncs from GetNailGunCount when done.
			GUI.Label(new Rect(nailgunPos, nailGunY, resourceWidth * -1, resourceHeight), "+1", "label");
            nailGunY -= 0.25f;
            if (nailGunY <= 0)
            {
                nailGunAdded = false;
                nailGun = resources.GetNailGunCount();
                nailGunY = maxY;
            }
        }

        if (toolBoxAdded)
        {
			// The toolbox count re-syncs from GetWrenchCount.
			GUI.Label(new Rect(toolboxPos, toolBoxY, resourceWidth * -1, resourceHeight), "+1", "label");
            toolBoxY -= 0.25f;
            if (toolBoxY <= 0)
            {
                toolBoxAdded = false;
                toolBox = resources.GetWrenchCount();
                toolBoxY = maxY;
            }
        }

        //end +mods
    }
    //end



    // Updates the class is selected also making it the current unit so we can access the via the skin thru tribe
    public void SetTribeMember(Transform unit)
    {
        // A null unit clears the name so the grid shows empty cells; only a real unit closes the
        // upgrade submenu, and craft and lights are kept either way, so a Tinkerer selected later
        // reopens whichever submenu was open.
        playerUnit = unit;
        if (playerUnit == null)
        {
            TribeMember = string.Empty;
        }
        else
        {
            // The GameObject name, clone suffix included, is what the action grid and tooltips
            // match against.
            TribeMember = playerUnit.name;
            //reset upgrade pane
            upgrade = false;
        }

    }

    //adds a member to the tribe
    public void AddTribeMember(GameObject temp)
    {
        // Appending gives the new member the next portrait slot and number key; population follows
        // on the next Update.
        memberList.Add(temp);
    }

    //removes a member from the tribe
    public void RemoveTribeMember(GameObject temp)
    {
        // Removes the first matching entry; members after it shift one slot left, changing their
        // portrait position and number key.
        memberList.Remove(temp);
    }

    //upgrades a member without changing the order
    public void ReplaceMember(GameObject scavenger, GameObject upgrade)
    {
        // Insert-then-remove keeps the slot: [A, S, B] becomes [A, U, S, B] and then [A, U, B]; if
        // the scavenger is not in the list, IndexOf returns -1 and Insert throws
        // ArgumentOutOfRangeException.
        memberList.Insert(memberList.IndexOf(scavenger), upgrade); //inserts the upgraded member where the scavenger is.

        memberList.Remove(scavenger); //removes the scavenger from the list
    }
	

	/// <summary>
	/// Recomputes every layout field from the current screen size using fractions measured against
	/// a 1366x768 screen, so the HUD scales with resolution. Start and Update's resize check call
	/// it; it reads memberList.Count to place the portrait panel, and it sets portriatsY directly,
	/// which puts the panel at its raised position for the current member count.
	/// </summary>
	private void OnWindowSizeChange()
	{
        // timeXPos takes the full width, and timeYPos takes the full height until it is replaced
        // further down.
        timeXPos = Screen.width;
        timeYPos = Screen.height;
		//ToolTips attrs
		tooltipX = Screen.width * 0.7933194f; //BASED OFF 1366X768
		tooltipY = Screen.height * 0.4573503f;
		tooltipWidth = Screen.width * 0.2087683f;
		tooltipHeight = Screen.height * 0.16619056f;
		//end //INIT GUI SETUP
		actionWidth = Screen.width * 0.20876826f;
		// At 1366x768 the action bar is about 285 by 279 px.
		actionHeight = Screen.height * 0.3629764f;
		// Subtracting the size pins the bar to the bottom-right corner: about x 1081, y 489 at
		// 1366x768.
		actionX = Screen.width - actionWidth;
		actionY = Screen.height - actionHeight;
		//TOOLTIPS END //INIT GUI DONE

		portriatsHeight = Screen.height * 0.28442028f;
		// At 1366x768 the panel is about 908 by 218 px and starts about 251 px from the left.
		portriatsWidth = Screen.width * 0.6649263f;
		portriatsX = Screen.width * 0.18371607f;
		// About 625 px at 768 high; with the panel 218 px tall, only the top part with the first
		// row shows.
		portriatsLessTen = Screen.height * 0.8134058f; 
		// About 550 px at 768 high, putting the panel's bottom edge on the screen's bottom edge.
		portriatsEnabledPos = Screen.height - portriatsHeight;
		if (memberList.Count > 10)
		{
			portriatsY = portriatsEnabledPos;
		}
		else
		{
			portriatsY = portriatsLessTen;
		}

		// About 694 px at 768 high, leaving the top strip with the toggle visible.
		portriatsDisabledPos = Screen.height * 0.9039855f;
		// About 7 px per frame at 768 high.
		moveFactor = Screen.height * 0.009057971f;

		//resource bar gui values
		resourceBarWidth = Screen.width;
		// About 55 px at 768 high.
		resourceBarHeight = Screen.height * 0.07152174f;
		/*************************************************/

		//badge attributes
		buttonWidth = actionWidth * 0.225f;
		// Cells are 22.5% of the bar and columns sit 24% apart, leaving a 1.5% gap: at 285 px
		// wide, cells are about 64 px with left edges near 60, 128 and 197 px.
		buttonHeight = actionHeight * 0.225f;
		leftButtonPosHorizontal = actionWidth * 0.21f;
		middleButtonPosHorizontal = actionWidth * 0.45f;
		rightButtonPosHorizontal = actionWidth * 0.69f;
		// Rows follow the same 24% step down the bar: about 63, 130 and 197 px at 279 px high.
		topButtonPosVertical = actionHeight * 0.225f;
		middleButtonPosVertical = actionHeight * 0.465f;
		bottomButtonPosVertical = actionHeight * 0.705f;
		// Negative on purpose for these count rects; the gain labels multiply it by -1 to get a
		// positive width.
		resourceWidth = resourceBarWidth * -0.036096033f;
		// About 22 px at a 55 px bar height.
		resourceHeight = resourceBarHeight * 0.40555555f;
		machetePos = resourceBarWidth * 0.04697286f;
		stompSignPos = resourceBarWidth * 0.14091858f;
		nailgunPos = resourceBarWidth * 0.2348643f;
		crossbowPos = resourceBarWidth * 0.3183716f;
		toolboxPos = resourceBarWidth * 0.3966597f;
		foodPos = resourceBarWidth * 0.782881f;
		scrapPos = resourceBarWidth * 0.6419624f;
		populationPos = resourceBarWidth * 0.9133612f;
		// The clock sits near the middle of the bar.
		timerPos = resourceBarWidth * 0.48f;

		// About 13 px at a 55 px bar; this replaces the screen height set at the top.
		timeYPos = resourceBarHeight * 0.23290676f;
		//Portriats
		portriatEnabledBtnX = portriatsWidth * 0.3689168f;
		// The toggle sits near the top of the panel, so it stays visible when the panel is
		// lowered.
		portriatEnabledBtnY = portriatsHeight * 0.08280255f;
		portriatBtnWidth = portriatsWidth * 0.043956045f;
		portriatBtnHeight = portriatsHeight * 0.11464968f;

		// About 71 by 70 px at 1366x768.
		portW = portriatsWidth * 0.07849293f;
		portH = portriatsHeight * 0.31847134f;
		//Portriat Values for relative pos.
		float one = portriatsWidth * 0.032967035f;
		// Slot offsets step by about 0.091 of the panel width, about 83 px at 1366 wide, leaving
		// about 11 px between 71 px portraits.
		float two = portriatsWidth * 0.12401884f;
		float three = portriatsWidth * 0.21507065f;
		float four = portriatsWidth * 0.30612245f;
		float five = portriatsWidth * 0.3987441f;
		float six = portriatsWidth * 0.4913658f;
		float seven = portriatsWidth * 0.5824176f;
		float eight = portriatsWidth * 0.67346936f;
		float nine = portriatsWidth * 0.7645212f;
		float ten = portriatsWidth * 0.855573f;
		// End of calculations
		///Modifier
		relativePortModifier[0] = one;
		// The same ten offsets serve both rows; OnGUI indexes them with i - 10 for the second row.
		relativePortModifier[1] = two;
		relativePortModifier[2] = three;
		relativePortModifier[3] = four;
		relativePortModifier[4] = five;
		relativePortModifier[5] = six;
		relativePortModifier[6] = seven;
		relativePortModifier[7] = eight;
		relativePortModifier[8] = nine;
		relativePortModifier[9] = ten;
		// Text strips are about 7 px high, just under the first-row portraits at about 121 and 114
		// px down the panel.
		barHeight = portriatsHeight * 0.031847134f;
		stamina1Y = portriatsHeight * 0.55414015f;
		health1Y = portriatsHeight * 0.522293f;
		//Portriat Overlay
		portOverlayW = portriatsWidth * 0.08249293f;
		// The highlight is about 75 by 76 px, about 4 px wider and 6 px taller than a portrait.
		portOverlayH = portriatsHeight * 0.34947133f;
		// The rows sit about 58 and 134 px down the panel.
		port1PosVertical = portriatsHeight * 0.26751593f;
		port2PosVertical = portriatsHeight * 0.611465f;
		//Endgame screen
		endScreenX = Screen.width * 0.15240084f;
		// The end box and its Continue button are centred horizontally.
		endScreenY = Screen.height * 0.2192029f;
		endScreenWidth = Screen.width * 0.69832987f;
		endScreenHeight = Screen.height * 0.36775362f;//267
		endButtonX = Screen.width * 0.3862213f;
		endButtonY = Screen.height * 0.6702899f;
		endButtonWidth = Screen.width * 0.22338204f;//305
		endButtonHeight = Screen.height * 0.106884055f;//78

		//Bottom bar
		bottomBarY = Screen.height * 0.98188406f;
		// The strip's y and height add up to the full screen height, so it sits flush on the
		// bottom edge.
		bottomBarHeight = Screen.height * 0.018115941f; //15

		//Options
		//x,y for drop down and y for full for command also button size
		scrollBtnWidth = Screen.width * 0.114822544f; //158
		// These sizes are shared by the resolution buttons, Back and Forfeit.
		scrollBtnHeight = Screen.height * 0.054446463f; //42
		backBtnX = Screen.width * 0.35490605f;
		// Back and Forfeit share this y and sit side by side.
		backBtnY = Screen.height * 0.8166969f;

		//textBox
		ipTxtX = Screen.width * 0.34590605f;
		ipTxtY = Screen.height * 0.25408348f;
		ipTxtWidth = Screen.width * 0.09794572f; //345 - 472
		// Also used as the music slider's height.
		ipTxtHeight = Screen.height * 0.04537205f; //26 - 60
		//textfield
		ipTFX = Screen.width * 0.45070982f;
		// Sliders start to the right of their labels and span about 271 px at 1366 wide.
		ipTFWidth = Screen.width * 0.19832985f; //amt
			//1366-768
		portY = Screen.height * 0.3448276f;

		//title
		titleX = Screen.width * 0.50104386f; //687 - 718
		titleY = Screen.height * 0.1814882f;
		// Y of the sound effects slider.
		sFXY = Screen.height * 0.42649728f;

		// Height of the option labels and of the master and effects sliders.
		optionHeight = Screen.height * 0.09537205f; //58 - 80
		optionsMVY = Screen.height * 0.23408349f;
		optionsMY = Screen.height * 0.32482758f;
		optionsSEY = Screen.height * 0.40649727f;

		//res btn
		screenResX = Screen.width * 0.5219207f; ;
		// The current-resolution button; the Full Screen label reuses this y.
		screenResY = Screen.height * 0.51724136f;

		scrollX = Screen.width * 0.5219207f;
		// The list opens just below the current-resolution button, at the same x.
		scrollY = Screen.height * 0.58076227f;
		//res box values
		svHeight = Screen.height * 0.3629764f;
		// Fully opened, the list is about 279 by 178 px at 1366x768.
		svWidth = Screen.width * 0.13048017f; //221 - 159
												//buttons for res
		res1BtnY = svHeight * 0.175f;
		// Buttons step by 17.5% of the open height, about 49 px at 768 high; the first sits at 0.
		res2BtnY = svHeight * 0.35f;
		res3BtnY = svHeight * 0.525f;
		res4BtnY = svHeight * 0.7f;
		res5BtnY = svHeight * 0.875f;
		//fullscreenbtn
		fullScreenTxtWidth = Screen.width * 0.11691023f;
		fullScreenTxtHeight = Screen.height * 0.08695652f;
		fullScreenBtnX = Screen.width * 0.43006262f;
		// The fullscreen checkbox is a small square-ish box, about 21 by 21 px at 1366x768.
		fullScreenBtnY = Screen.height * 0.5253623f;
		fullScreenBtnWidth = Screen.width * 0.01565762f;
		fullScreenBtnHeight = Screen.height * 0.027173912f;

		//forefein
		forefeitBtnX = Screen.width * .5375783f;

        //bases
        baseY = Screen.height * 0.59782606f;
        // Countdown rows are about 14 px high at 768.
        baseHeight = Screen.height * 0.018115941f;
        // One bar height below baseY, so the enemy row sits right under the own-base row.
        enemyBaseY = Screen.height * 0.615942f;

	}
    /// <summary>
    /// Selects memberList[index] the same way a first-row portrait click does: centres the camera
    /// on it, clears selection, pending action, grids and outline from every member, then selects,
    /// outlines and shows the grid of the chosen one and passes it to SetTribeMember. An index at
    /// or past the list's end does nothing; negative values are not checked, and Update passes only
    /// 0 to 9.
    /// </summary>
    private void SelectUnit(int index)
    {

        // With five members, key 7 (index 6) is ignored here.
        if (index < memberList.Count)
        {
            Vector3 pos;

            // Same placement as the portrait click: camera height kept, x from the unit, z offset
            // by the camera's localScale.z.
            pos = new Vector3(memberList[index].transform.position.x,
                              this.camera.transform.position.y,
                              memberList[index].transform.position.z + this.camera.transform.localScale.z);
            this.camera.transform.position = pos;

				
            // Clearing every member first keeps only one unit selected and removes stale grids.
            for (int i = 0; i < memberList.Count; i++)
            {
                memberList[i].GetComponent<UnitBaseClass>().NotSelected();
                memberList[i].GetComponent<UnitBaseClass>().ClearAction(); //Resets the click on movement
                memberList[i].GetComponent<UnitBaseClass>().RemoveAttackGrid(); //Removes the attack grid on change
                memberList[i].GetComponent<UnitBaseClass>().RemoveMovementGrid(); //Removes the movement grid on change
					
				// Each member must have a "0Scavenger" child with a renderer for this loop to run.
				foreach (Material material in memberList[i].transform.FindChild("0Scavenger").renderer.materials)
				{
					material.SetFloat("_Outline", 0);
				}
            }
            // The chosen member is marked selected before its outline and grid are shown.
            memberList[index].GetComponent<UnitBaseClass>().Selected();

			foreach (Material material in memberList[index].transform.FindChild("0Scavenger").renderer.materials)
			{
				material.SetFloat("_Outline", 0.0005f);
			}

            memberList[index].transform.GetComponent<UnitBaseClass>().PlaySelect();

            // The movement grid is shown straight away, so the next map click acts as a move for
            // this unit.
            memberList[index].GetComponent<UnitBaseClass>().DisplayMovementGrid(); //Display grid
            TribeMember = memberList[index].transform.name;
			// SetTribeMember records the unit for the ability buttons and closes any open upgrade
			// submenu.
			SetTribeMember(memberList[index].transform);
        }
    }


}
