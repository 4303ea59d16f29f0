using UnityEngine;
using System.Collections;
using System.Collections.Generic;


//This script is the base of Scavenger.cs, Tinkerer.cs, Punk.cs, Hot Shot.cs, Bouncer.cs, and Marauder.cs
public abstract class UnitBaseClass : MonoBehaviour {

	//Used to record all different types of Audio files seen below
	//Player movement (walking sounds)
	public AudioClip audioBat;
	public AudioClip audioClick;
	public AudioClip audioCrossbow;
	public AudioClip audioMiss;
	public AudioClip audioNailgun;
	public AudioClip audioStompSign;
	public AudioClip audioWalking;
	public AudioClip audioWrench;

	//Bouncer sounds
	public AudioClip audioBouncerSelect;
	public AudioClip audioBouncerMiss;
	public AudioClip audioBouncerUpgrade;

	//Punk sounds
	public AudioClip audioPunkSelect;
	public AudioClip audioPunkMiss;
	public AudioClip audioPunkUpgrade;

	//Hotshot Sounds
	public AudioClip audioHotshotMiss;
	public AudioClip audioHotshotSelect;
	public AudioClip audioHotshotupgrade;

	//Marauder Sounds
	public AudioClip audioMarauderMiss;
	public AudioClip audioMarauderSelect;
	public AudioClip audioMarauderUpgrade;

	//Tinkerer Sounds
	public AudioClip audioTinkererUpgrade;
	public AudioClip audioTinkererMiss;
	public AudioClip audioTinkererSelect;
	public AudioClip audioTinkererRepair;
	public AudioClip audioTinkererMakeWeapon;

	//Scavenger Sounds
	public AudioClip audioScavengerMiss;
	public AudioClip audioScavengerScavenge;
	public AudioClip audioScavengerSelect;
	public AudioClip audioScavengerRecruit;

	//Sounds that are used for a player unit having insufficient resources and other noises
    public AudioClip audioNotEnoughStamina;
    public AudioClip audioNotEnoughFood;
    public AudioClip audioNotEnoughScrap;
    public AudioClip audioNotEnoughPop;

	//Cursor shown while hovering over an enemy unit
	public Texture2D cursorTexture;

	//Used to record each and every particle system that is used in the game
	public GameObject particleDustWalking;
	public GameObject particleHitEffect;
	public GameObject particleArrowEffect;

	//A boolean that I can use when and where I want to for activating a ranged particle effect
	public bool activateArrowEffect;

	//Variables to record player stats
	protected int stamina;
	protected int staminaTotal;
	protected int health;
	protected int healthTotal;
	protected int attack;
	protected int attackRangeMin;
	protected int attackRange;
	protected int attackCost;
	protected int attackPercentage;
	protected int sightRange;
	protected int movementCost;
	protected int regenStamina;
	protected int lowHealth;

	//Bool that states the player is currently being selected by the user pressing on the UnitBaseClass and state of displaying a grid to the left of the player
	protected bool selected;
	protected bool moveGrid;
	protected bool attackGrid;

	//Variables used to store GameObjects when a player datatype unit is using the abilities of Recruit
	private GameObject canRecruit;
	private int recruitCost = 3; 

	//Defines all of the abilities of a unit within a struct stored in a List called abilities
	public List<Ability> abilities = new List<Ability>();
		
	//Variable used to store a TextInfo gameObject 
	private Transform chanceToHit;

	//Variables that record interactions within the map
	public int locationX;
	public int locationY = 40;
	private MapGeneration tileScript;
	private bool gridDisplayed;

	//Booleans used to see whether the player is allowed to regen its health or has stamina cost for certain actions
	protected bool staminaCost = true;
	protected bool regenHealth;

	//Boolean that records whether the player is in a tile near and adjacent to the HomeBaseScript.cs
	protected bool inBase;

	//Defines whether the player is currently moving to another area or not
	public bool isMoving;

	//A Stack used to store the paths that the player will be using while completing its x and z movements one by one
	public Stack<Pathfinding> path = new Stack<Pathfinding>();
	
	//All of the methods above have descriptions below
	//Each player class has its own following methods that can be used 
	public virtual void ClassUpdate(){}
	public virtual void ClassFixedUpdate(){}
	public virtual void ClassTriggerEnter(Collider collide){}
	public virtual void ClassTriggerExit(Collider collide){}
	public virtual void ClassStart(){}
	public virtual void ClassCycleTick(){}
	
	//Method that states the player is selected and shows its outline
	public void Selected()
	{
		selected = true;
		transform.GetChild(0).renderer.material.SetFloat("_Outline", 0.001f);
	}

	//Getters and Setters
	public int GetMaxHealth()
	{
		return healthTotal;
	}
	
	public int GetMaxStamina()
	{
		return staminaTotal;
	}
	
	public bool GetSelected()
	{
		return selected;
	}
	
	//Method that states the player is not selected and to remove its outline
	public void NotSelected()
	{
		selected = false;
		transform.GetChild(0).renderer.material.SetFloat("_Outline", 0f);
	}

	public int GetSightRange()
	{
		return sightRange;
	}

	public void SetSightRange(int tempRange)
	{
		sightRange = tempRange;
	}

	public bool GetMoveGrid()
	{
		return moveGrid;
	}
	
	public bool GetAttackGrid()
	{
		return attackGrid;
	}
	
	//Resets the clicks from attacking and displaying a player's movement 
	public void ClearAction()
	{
		moveGrid = false;
		attackGrid = false;
	}
	
	//Getters and Setters
	public int GetCurrentHealth()
	{
		return health;
	}

	public int GetTotalHealth()
	{
		return healthTotal;
	}

	public int GetCurrentStamina()
	{
		return stamina;
	}

	public int GetTotalStamina()
	{
		return staminaTotal;
	}

	//Fires the ranged particle effect from the unit towards the target
	public void activateRangedEffect(Vector3 target)
	{
		GameObject tempHolder = (GameObject) Instantiate(particleArrowEffect, 
		                                       gameObject.transform.position, 
		                                       gameObject.transform.rotation);

		tempHolder.transform.position += new Vector3(0, 1.6f, 0);
		target += new Vector3(0, 1.6f, 0);
		tempHolder.SetActive(true);
		tempHolder.GetComponent<TrailRenderer>().enabled = true;
		tempHolder.GetComponent<TweenTo>().tween(tempHolder.transform.position, target);
	}

	//This methods purpose is to set the player unit tile and its adjacent tiles around to an enabled var that states it is visible by the player
	public void DisplayMovementGrid()
	{
		bool recursionCheck = false;

		moveGrid = true;
		tileScript = GameObject.Find("MapGenerator").GetComponent<MapGeneration> ();
		GameObject[,] gridHex = tileScript.hexGridV2;
		List<GameObject> tileDepth = new List<GameObject>();
		tileDepth.Add(gridHex[locationX, locationY]);
		// Number of rings the unit can reach. Each tile costs movementCost, plus 1 more while
		// lowHealth is 1. For example, stamina 10, movementCost 2 and lowHealth 1 give 10 / 3 = 3
		// rings. The divisor must not be zero.
		int movementDistance = stamina / (movementCost + lowHealth);

		// tileAmount is the loop bound and is raised to the size of tileDepth after each tile, so
		// the loop keeps running over tiles appended to it during the flood.
		int tileAmount = 1;
		int counter = 0; 
		// movementTracker counts how many tiles of the current ring are still to be expanded. When
		// it reaches 0 the next ring starts, and its size is counter - depthTracker, the number of
		// tiles added since the last ring boundary.
		int movementTracker = 0; 
		int depthIncrease = 0;
		int depthTracker = 0;
		int wTemp = 0;
		int hTemp = 0;

		int newW = 0;
		int newH = 0;

		//Generates all of the tiles within the hex grid and sets them to enabled and visibility of being moved onto by the player unit.
		if (movementDistance > 0) {
			for (int i = 0; i < tileAmount; i++) {
				wTemp = tileDepth [i].transform.GetChild (0).GetComponent<TileInfo> ().w;
				hTemp = tileDepth [i].transform.GetChild (0).GetComponent<TileInfo> ().h;
				// Neighbour offsets in (w, h) for the six hex directions: (+1,0), (+1,-1), (0,-1),
				// (-1,0), (-1,+1) and (0,+1). The same order and offsets are used in
				// RemoveMovementGrid and UpgradeComplete.
				newW = wTemp + 1;
				newH = hTemp + 0;
				//bottom right
				if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
					if (gridHex [newW, newH] != null) {
						Transform child = gridHex [newW, newH].transform.GetChild (0);
						if (child.GetComponent<TileInfo> ().activeTile) {
							// A tile is taken only once (movement is still false), never the start
							// tile, and never an occupied one. Because of this, occupied tiles
							// also block the flood from spreading past them.
							if (!child.GetComponent<TileInfo> ().movement && !recursionCheck && tileDepth [0] != gridHex [newW, newH] && child.GetComponent<TileInfo> ().GetOccupied () == null) {
								child.GetComponent<TileInfo> ().movement = true;
								child.GetComponent<TileInfo> ().movementAway = depthIncrease + 1;
								child.renderer.enabled = true;
								child.renderer.material.color = Color.blue;
								child.GetComponent<TileInfo> ().TileUpdate ();
								// Links the tile back to the tile it was reached from. This chain
								// is what GetStack walks from the destination back to the unit.
								child.GetComponent<TileInfo> ().previousTile = tileDepth [i].transform.GetChild (0).gameObject;
								// Angle stored for this direction; each of the six directions
								// below writes its own fixed angle.
								child.GetComponent<TileInfo>().angle = -60;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							} else {
								if (recursionCheck && tileDepth [0] != gridHex [newW, newH] && child.GetComponent<TileInfo> ().GetOccupied () == null) {
									child.GetComponent<TileInfo> ().movement = false;
									child.GetComponent<TileInfo> ().movementAway = 0;
									child.renderer.enabled = false;
									child.renderer.material.color = Color.white;
									tileDepth.Add (gridHex [newW, newH]);
									counter++;
								}
							}
						}
					}
				}

				newW = wTemp + 1;
				newH = hTemp - 1;
				//top right
				if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
					if (gridHex [newW, newH] != null) {
						Transform child = gridHex [newW, newH].transform.GetChild (0);
						if (child.GetComponent<TileInfo> ().activeTile) {
							if (!child.GetComponent<TileInfo> ().movement && !recursionCheck && tileDepth [0] != gridHex [newW, newH] && child.GetComponent<TileInfo> ().GetOccupied () == null) {
								child.GetComponent<TileInfo> ().movement = true;
								child.GetComponent<TileInfo> ().movementAway = depthIncrease + 1;
								child.renderer.enabled = true;
								child.renderer.material.color = Color.blue;
								child.GetComponent<TileInfo> ().TileUpdate ();
								child.GetComponent<TileInfo> ().previousTile = tileDepth [i].transform.GetChild (0).gameObject;
								child.GetComponent<TileInfo>().angle = -120;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							} else {
								if (recursionCheck && tileDepth [0] != gridHex [newW, newH] && child.GetComponent<TileInfo> ().GetOccupied () == null) {
									child.GetComponent<TileInfo> ().movement = false;
									child.GetComponent<TileInfo> ().movementAway = 0;
									child.renderer.enabled = false;
									child.renderer.material.color = Color.white;
									tileDepth.Add (gridHex [newW, newH]);
									counter++;
								}
							}
						}
					}
				}

				newW = wTemp + 0;
				newH = hTemp - 1;
				//top left
				if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
					if (gridHex [newW, newH] != null) {
						Transform child = gridHex [newW, newH].transform.GetChild (0);
						if (child.GetComponent<TileInfo> ().activeTile) {
							if (!child.GetComponent<TileInfo> ().movement && !recursionCheck && tileDepth [0] != gridHex [newW, newH] && child.GetComponent<TileInfo> ().GetOccupied () == null) {
								child.GetComponent<TileInfo> ().movement = true;
								child.GetComponent<TileInfo> ().movementAway = depthIncrease + 1;
								child.renderer.enabled = true;
								child.renderer.material.color = Color.blue;
								child.GetComponent<TileInfo> ().TileUpdate ();
								child.GetComponent<TileInfo> ().previousTile = tileDepth [i].transform.GetChild (0).gameObject;
								child.GetComponent<TileInfo>().angle = 180;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							} else {
								if (recursionCheck && tileDepth [0] != gridHex [newW, newH] && child.GetComponent<TileInfo> ().GetOccupied () == null) {
									child.GetComponent<TileInfo> ().movement = false;
									child.GetComponent<TileInfo> ().movementAway = 0;
									child.renderer.enabled = false;
									child.renderer.material.color = Color.white;
									tileDepth.Add (gridHex [newW, newH]);
									counter++;
								}
							}
						}
					}
				}

				newW = wTemp - 1;
				newH = hTemp + 0;
				//left
				if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
					if (gridHex [newW, newH] != null) {
						Transform child = gridHex [newW, newH].transform.GetChild (0);
						if (child.GetComponent<TileInfo> ().activeTile) {
							if (!child.GetComponent<TileInfo> ().movement && !recursionCheck && tileDepth [0] != gridHex [newW, newH] && child.GetComponent<TileInfo> ().GetOccupied () == null) {
								child.GetComponent<TileInfo> ().movement = true;
								child.GetComponent<TileInfo> ().movementAway = depthIncrease + 1;
								child.renderer.enabled = true;
								child.renderer.material.color = Color.blue;
								child.GetComponent<TileInfo> ().TileUpdate ();
								child.GetComponent<TileInfo> ().previousTile = tileDepth [i].transform.GetChild (0).gameObject;
								child.GetComponent<TileInfo>().angle = 120;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							} else {
								if (recursionCheck && tileDepth [0] != gridHex [newW, newH] && child.GetComponent<TileInfo> ().GetOccupied () == null) {
									child.GetComponent<TileInfo> ().movement = false;
									child.GetComponent<TileInfo> ().movementAway = 0;
									child.renderer.enabled = false;
									child.renderer.material.color = Color.white;
									tileDepth.Add (gridHex [newW, newH]);
									counter++;
								}
							}
						}
					}
				}
									
				newW = wTemp - 1;
				newH = hTemp + 1;
				//bottom left
				if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
					if (gridHex [newW, newH] != null) {
						Transform child = gridHex [newW, newH].transform.GetChild (0);
						if (child.GetComponent<TileInfo> ().activeTile) {
							if (!child.GetComponent<TileInfo> ().movement && !recursionCheck && tileDepth [0] != gridHex [newW, newH] && child.GetComponent<TileInfo> ().GetOccupied () == null) {
								child.GetComponent<TileInfo> ().movement = true;
								child.GetComponent<TileInfo> ().movementAway = depthIncrease + 1;
								child.renderer.enabled = true;
								child.renderer.material.color = Color.blue;
								child.GetComponent<TileInfo> ().TileUpdate ();
								child.GetComponent<TileInfo> ().previousTile = tileDepth [i].transform.GetChild (0).gameObject;
								child.GetComponent<TileInfo>().angle = 60;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							} else {
								if (recursionCheck && tileDepth [0] != gridHex [newW, newH] && child.GetComponent<TileInfo> ().GetOccupied () == null) {
									child.GetComponent<TileInfo> ().movement = false;
									child.GetComponent<TileInfo> ().movementAway = 0;
									child.renderer.enabled = false;
									child.renderer.material.color = Color.white;
									tileDepth.Add (gridHex [newW, newH]);
									counter++;
								}
							}
						}
					}
				}

				newW = wTemp + 0;
				newH = hTemp + 1;
				//bottom
				if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
					if (gridHex [newW, newH] != null) {
						Transform child = gridHex [newW, newH].transform.GetChild (0);
						if (child.GetComponent<TileInfo> ().activeTile) {
							if (!child.GetComponent<TileInfo> ().movement && !recursionCheck && tileDepth [0] != gridHex [newW, newH] && child.GetComponent<TileInfo> ().GetOccupied () == null) {
								child.GetComponent<TileInfo> ().movement = true;
								child.GetComponent<TileInfo> ().movementAway = depthIncrease + 1;
								child.renderer.enabled = true;
								child.renderer.material.color = Color.blue;
								child.GetComponent<TileInfo> ().TileUpdate ();
								child.GetComponent<TileInfo> ().previousTile = tileDepth [i].transform.GetChild (0).gameObject;
								child.GetComponent<TileInfo>().angle = 0;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							} else {
								if (recursionCheck && tileDepth [0] != gridHex [newW, newH] && child.GetComponent<TileInfo> ().GetOccupied () == null) {
									child.GetComponent<TileInfo> ().movement = false;
									child.GetComponent<TileInfo> ().movementAway = 0;
									child.renderer.enabled = false;
									child.renderer.material.color = Color.white;
									tileDepth.Add (gridHex [newW, newH]);
									counter++;
								}
							}
						}
					}
				}

				//Grids out the tiles that the player person is allowed to walk along and how far the unit can move away from
				if (movementTracker == 0) {
					depthIncrease++;
					movementTracker = counter - depthTracker;
					depthTracker = counter;
				}

				if (depthIncrease >= movementDistance) { 
					break;
				}

				tileAmount = tileDepth.Count;
				movementTracker--;
			}
			tileDepth.Clear ();
		}
	}

	//Method that removes the movement grid from the tiles and resets the scene's state
	public void RemoveMovementGrid ()
	{
		bool recursionCheck = true;

		tileScript = GameObject.Find("MapGenerator").GetComponent<MapGeneration> ();
		GameObject[,] gridHex = tileScript.hexGridV2;
		List<GameObject> tileDepth = new List<GameObject>();

		// A unit at (0, 0) is treated as not yet placed on the map, so there is nothing to clear.
		if (locationX == 0 && locationY == 0) 
		{
			return;
		}

		tileDepth.Add(gridHex[locationX, locationY]);
		// Clears up to 12 rings regardless of current stamina, so a grid drawn with earlier,
		// higher stamina is still cleared.
		int movementDistance = 12;

		int tileAmount = 1;
		int counter = 0; 
		int movementTracker = 0; 
		int depthIncrease = 0;
		int depthTracker = 0;
		int wTemp = 0;
		int hTemp = 0;

		int newW = 0;
		int newH = 0;

		for (int i = 0; i < tileAmount; i++) {
			wTemp = tileDepth [i].transform.GetChild (0).GetComponent<TileInfo> ().w;
			hTemp = tileDepth [i].transform.GetChild (0).GetComponent<TileInfo> ().h;
			newW = wTemp + 1;
			newH = hTemp + 0;
			//bottom right
			if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
				if (gridHex [newW, newH] != null) {
					Transform child = gridHex [newW, newH].transform.GetChild (0);
					if (child.GetComponent<TileInfo> ().activeTile) {
						if (child.GetComponent<TileInfo> ().movement) {
							if (recursionCheck && child.GetComponent<TileInfo> ().movement) {
								child.GetComponent<TileInfo> ().movement = false;
								child.GetComponent<TileInfo> ().movementAway = 0;
								// Active tiles return to half-transparent white and inactive ones
								// to half-transparent black. previousTile is nulled so old path
								// links cannot leak into the next GetStack.
								child.renderer.material.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0.5f);
								child.renderer.material.SetColor("_Emission", new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f));
								child.GetComponent<TileInfo> ().TileUpdate ();
								child.GetComponent<TileInfo> ().previousTile = null;
								child.GetComponent<TileInfo>().angle = 0;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							}
						}
					} else {
						if(child.GetComponent<TileInfo>().movement)
						{
							if (recursionCheck && child.GetComponent<TileInfo> ().movement) {
								child.GetComponent<TileInfo> ().movement = false;
								child.GetComponent<TileInfo> ().movementAway = 0;
								child.renderer.material.color = new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f);
								child.renderer.material.SetColor("_Emission", new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f));
								child.GetComponent<TileInfo> ().TileUpdate ();
								child.GetComponent<TileInfo> ().previousTile = null;
								child.GetComponent<TileInfo>().angle = 0;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							}
						}
					}
				}
			}

			newW = wTemp + 1;
			newH = hTemp - 1;
			//top right
			if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
				if (gridHex [newW, newH] != null) {
					Transform child = gridHex [newW, newH].transform.GetChild (0);
					if (child.GetComponent<TileInfo> ().activeTile) {
						if (child.GetComponent<TileInfo> ().movement) {
							if (recursionCheck && child.GetComponent<TileInfo> ().movement) {
								child.GetComponent<TileInfo> ().movement = false;
								child.GetComponent<TileInfo> ().movementAway = 0;
								child.renderer.material.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0.5f);
								child.renderer.material.SetColor("_Emission", new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f));
								child.GetComponent<TileInfo> ().TileUpdate ();
								child.GetComponent<TileInfo> ().previousTile = null;
								child.GetComponent<TileInfo>().angle = 0;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							}
						}
					} else {
						if(child.GetComponent<TileInfo>().movement)
						{
							if (recursionCheck && child.GetComponent<TileInfo> ().movement) {
								child.GetComponent<TileInfo> ().movement = false;
								child.GetComponent<TileInfo> ().movementAway = 0;
								child.renderer.material.color = new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f);
								child.renderer.material.SetColor("_Emission", new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f));
								child.GetComponent<TileInfo> ().TileUpdate ();
								child.GetComponent<TileInfo> ().previousTile = null;
								child.GetComponent<TileInfo>().angle = 0;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							}
						}
					}
				}
			}

			newW = wTemp + 0;
			newH = hTemp - 1;
			//top left
			if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
				if (gridHex [newW, newH] != null) {
					Transform child = gridHex [newW, newH].transform.GetChild (0);
					if (child.GetComponent<TileInfo> ().activeTile) {
						if (child.GetComponent<TileInfo> ().movement) {
							if (recursionCheck && child.GetComponent<TileInfo> ().movement) {
								child.GetComponent<TileInfo> ().movement = false;
								child.GetComponent<TileInfo> ().movementAway = 0;
								child.renderer.material.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0.5f);
								child.renderer.material.SetColor("_Emission", new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f));
								child.GetComponent<TileInfo> ().TileUpdate ();
								child.GetComponent<TileInfo> ().previousTile = null;
								child.GetComponent<TileInfo>().angle = 0;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							}
						}
					} else {
						if(child.GetComponent<TileInfo>().movement)
						{
							if (recursionCheck && child.GetComponent<TileInfo> ().movement) {
								child.GetComponent<TileInfo> ().movement = false;
								child.GetComponent<TileInfo> ().movementAway = 0;
								child.renderer.material.color = new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f);
								child.renderer.material.SetColor("_Emission", new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f));
								child.GetComponent<TileInfo> ().TileUpdate ();
								child.GetComponent<TileInfo> ().previousTile = null;
								child.GetComponent<TileInfo>().angle = 0;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							}
						}
					}
				}
			}

			newW = wTemp - 1;
			newH = hTemp + 0;
			//left
			if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
				if (gridHex [newW, newH] != null) {
					Transform child = gridHex [newW, newH].transform.GetChild (0);
					if (child.GetComponent<TileInfo> ().activeTile) {
						if (child.GetComponent<TileInfo> ().movement) {
							if (recursionCheck && child.GetComponent<TileInfo> ().movement) {
								child.GetComponent<TileInfo> ().movement = false;
								child.GetComponent<TileInfo> ().movementAway = 0;
								child.renderer.material.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0.5f);
								child.renderer.material.SetColor("_Emission", new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f));
								child.GetComponent<TileInfo> ().TileUpdate ();
								child.GetComponent<TileInfo> ().previousTile = null;
								child.GetComponent<TileInfo>().angle = 0;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							}
						}
					} else {
						if(child.GetComponent<TileInfo>().movement)
						{
							if (recursionCheck && child.GetComponent<TileInfo> ().movement) {
								child.GetComponent<TileInfo> ().movement = false;
								child.GetComponent<TileInfo> ().movementAway = 0;
								child.renderer.material.color = new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f);
								child.renderer.material.SetColor("_Emission", new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f));
								child.GetComponent<TileInfo> ().TileUpdate ();
								child.GetComponent<TileInfo> ().previousTile = null;
								child.GetComponent<TileInfo>().angle = 0;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							}
						}
					}
				}
			}
												
			newW = wTemp - 1;
			newH = hTemp + 1;
			//bottom left
			if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
				if (gridHex [newW, newH] != null) {
					Transform child = gridHex [newW, newH].transform.GetChild (0);
					if (child.GetComponent<TileInfo> ().activeTile) {
						if (child.GetComponent<TileInfo> ().movement) {
							if (recursionCheck && child.GetComponent<TileInfo> ().movement) {
								child.GetComponent<TileInfo> ().movement = false;
								child.GetComponent<TileInfo> ().movementAway = 0;
								child.renderer.material.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0.5f);
								child.renderer.material.SetColor("_Emission", new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f));
								child.GetComponent<TileInfo> ().TileUpdate ();
								child.GetComponent<TileInfo> ().previousTile = null;
								child.GetComponent<TileInfo>().angle = 0;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							}
						}
					} else {
						if(child.GetComponent<TileInfo>().movement)
						{
							if (recursionCheck && child.GetComponent<TileInfo> ().movement) {
								child.GetComponent<TileInfo> ().movement = false;
								child.GetComponent<TileInfo> ().movementAway = 0;
								child.renderer.material.color = new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f);
								child.renderer.material.SetColor("_Emission", new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f));
								child.GetComponent<TileInfo> ().TileUpdate ();
								child.GetComponent<TileInfo> ().previousTile = null;
								child.GetComponent<TileInfo>().angle = 0;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							}
						}
					}
				}
			}

			newW = wTemp + 0;
			newH = hTemp + 1;
			//bottom
			if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
				if (gridHex [newW, newH] != null) {
					Transform child = gridHex [newW, newH].transform.GetChild (0);
					if (child.GetComponent<TileInfo> ().activeTile) {
						if (child.GetComponent<TileInfo> ().movement) {
							if (recursionCheck && child.GetComponent<TileInfo> ().movement) {
								child.GetComponent<TileInfo> ().movement = false;
								child.GetComponent<TileInfo> ().movementAway = 0;
								child.renderer.material.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0.5f);
								child.renderer.material.SetColor("_Emission", new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f));
								child.GetComponent<TileInfo> ().TileUpdate ();
								child.GetComponent<TileInfo> ().previousTile = null;
								child.GetComponent<TileInfo>().angle = 0;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							}
						}
					} else {
						if(child.GetComponent<TileInfo>().movement)
						{
							if (recursionCheck && child.GetComponent<TileInfo> ().movement) {
								child.GetComponent<TileInfo> ().movement = false;
								child.GetComponent<TileInfo> ().movementAway = 0;
								child.renderer.material.color = new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f);
								child.renderer.material.SetColor("_Emission", new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f));
								child.GetComponent<TileInfo> ().TileUpdate ();
								child.GetComponent<TileInfo> ().previousTile = null;
								child.GetComponent<TileInfo>().angle = 0;
								tileDepth.Add (gridHex [newW, newH]);
								counter++;
							}
						}
					}
				}
			}

			if (movementTracker == 0) {
				depthIncrease++;
				movementTracker = counter - depthTracker;
				depthTracker = counter;
			}

			if (depthIncrease >= movementDistance) { 
				break;
			}

			tileAmount = tileDepth.Count;
			movementTracker--;
		}
		tileDepth.Clear ();
	}
	
	//Method that returns if the tiles adjacent to the player can display their movement
	public bool CanDisplayMoveGrid()
	{
		if(moveGrid)
		{
			RemoveMovementGrid();
			return moveGrid;
		}
		return !moveGrid;
	}
	
	//PRECONDITION: Player must have stamina greater than its movement's cost
	//POSTCONDITION: Returns a True or False value depending whether the player's stamina has enought for the player to move from
	//				 its current location to the location that the user has clicked on
	//PARAMETERS: Distance from player's current location to where the user wishes to move to
	public bool CanMove(int distance)
	{
		if(stamina >= (movementCost + lowHealth) * distance)
		{
			if(staminaCost)
			{
				stamina -= (movementCost + lowHealth) * distance;
			}
			return true;
		}
		return false;
	}

	//POSTCONDITION: The method originates at the side's starting tile in the Hexagonal Grid System and starts spreading gridded tiles like waves just like
	//				  what happens when a user uses the display movement grid method.
	//PARAMETERS: Tile locations into the 2D array of GameObjects called HexGridV2
	public void UpgradeComplete(int tileX, int tileY)
	{
		tileScript = GameObject.Find("MapGenerator").GetComponent<MapGeneration> ();
		GameObject[,] gridHex = tileScript.hexGridV2;
		List<GameObject> tileDepth = new List<GameObject>();

		//The server's paths start from the tile (58, 5) and the client's paths start from the tile (12, 67)
		if (Network.peerType == NetworkPeerType.Server) 
		{
				// Fixed per-side start tiles. The grid must contain cells at these indices.
				tileDepth.Add(gridHex[58, 5]);
		}
		else
		{
			tileDepth.Add(gridHex[12, 67]);
		}
		int movementDistance = 10;
		
		int tileAmount = 1;
		int counter = 0; 
		int movementTracker = 0; 
		int depthIncrease = 0;
		int depthTracker = 0;
		int wTemp = 0;
		int hTemp = 0;
		
		int newW = 0;
		int newH = 0;
		
		if (movementDistance > 0) {
			for (int i = 0; i < tileAmount; i++) {
				wTemp = tileDepth [i].transform.GetChild (0).GetComponent<TileInfo> ().w;
				hTemp = tileDepth [i].transform.GetChild (0).GetComponent<TileInfo> ().h;
				newW = wTemp + 1;
				newH = hTemp + 0;
					//bottom right
				if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
					if (gridHex [newW, newH] != null) {
						Transform child = gridHex [newW, newH].transform.GetChild (0);
							// Unlike DisplayMovementGrid, this flood does not check activeTile or
							// occupancy, so the path may cross any existing tile.
							if (!child.GetComponent<TileInfo> ().movement && tileDepth [0] != gridHex [newW, newH]) {
								child.GetComponent<TileInfo> ().movement = true;
								child.GetComponent<TileInfo> ().previousTile = tileDepth [i].transform.GetChild (0).gameObject;
								tileDepth.Add (gridHex [newW, newH]);
							counter++;
						}
					}
				}
				
				newW = wTemp + 1;
				newH = hTemp - 1;
						//top right
				if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
					if (gridHex [newW, newH] != null) {
						Transform child = gridHex [newW, newH].transform.GetChild (0);
							if (!child.GetComponent<TileInfo> ().movement && tileDepth [0] != gridHex [newW, newH]) {
								child.GetComponent<TileInfo> ().movement = true;
								child.GetComponent<TileInfo> ().previousTile = tileDepth [i].transform.GetChild (0).gameObject;
								tileDepth.Add (gridHex [newW, newH]);
							counter++;
						}
					}
				}
				
				newW = wTemp + 0;
				newH = hTemp - 1;
						//top left
				if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
					if (gridHex [newW, newH] != null) {
						Transform child = gridHex [newW, newH].transform.GetChild (0);
							if (!child.GetComponent<TileInfo> ().movement && tileDepth [0] != gridHex [newW, newH]) {
								child.GetComponent<TileInfo> ().movement = true;
								child.GetComponent<TileInfo> ().previousTile = tileDepth [i].transform.GetChild (0).gameObject;
								tileDepth.Add (gridHex [newW, newH]);
							counter++;
						}
					}
				}
				
				newW = wTemp - 1;
				newH = hTemp + 0;
						//left
				if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
					if (gridHex [newW, newH] != null) {
						Transform child = gridHex [newW, newH].transform.GetChild (0);
							if (!child.GetComponent<TileInfo> ().movement && tileDepth [0] != gridHex [newW, newH]) {
								child.GetComponent<TileInfo> ().movement = true;
								child.GetComponent<TileInfo> ().previousTile = tileDepth [i].transform.GetChild (0).gameObject;
								tileDepth.Add (gridHex [newW, newH]);
							counter++;
						}
					}
				}
				
				newW = wTemp - 1;
				newH = hTemp + 1;
						//bottom left
				if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
					if (gridHex [newW, newH] != null) {
						Transform child = gridHex [newW, newH].transform.GetChild (0);
							if (!child.GetComponent<TileInfo> ().movement && tileDepth [0] != gridHex [newW, newH]) {
								child.GetComponent<TileInfo> ().movement = true;
								child.GetComponent<TileInfo> ().previousTile = tileDepth [i].transform.GetChild (0).gameObject;
								tileDepth.Add (gridHex [newW, newH]);
							counter++;
						}
					}
				}
				
				newW = wTemp + 0;
				newH = hTemp + 1;
						//bottom
				if (newW < tileScript.GetLength () && newH < tileScript.GetWidth () + tileScript.GetLength () / 2 && newW >= 0 && newH >= 0) {
					if (gridHex [newW, newH] != null) {
						Transform child = gridHex [newW, newH].transform.GetChild (0);
							if (!child.GetComponent<TileInfo> ().movement && tileDepth [0] != gridHex [newW, newH]) {
								child.GetComponent<TileInfo> ().movement = true;
								child.GetComponent<TileInfo> ().previousTile = tileDepth [i].transform.GetChild (0).gameObject;
								tileDepth.Add (gridHex [newW, newH]);
							counter++;
						}
					}
				}
				
				if (movementTracker == 0) {
					depthIncrease++;
					movementTracker = counter - depthTracker;
					depthTracker = counter;
				}
				
				if (depthIncrease >= movementDistance) { 
					break;
				}
				
				tileAmount = tileDepth.Count;
				movementTracker--;
			}
			tileDepth.Clear ();
		}
		// Builds the path from the previousTile links before isMoving is set, because FixedUpdate
		// starts walking as soon as isMoving is true.
		GetStack (tileX, tileY);
		isMoving = true;
		// OthersBuffered lets a peer that joins later replay the move flag.
		networkView.RPC("SetMoving", RPCMode.OthersBuffered);

		//Re-display the Visibility of the units when enabling the player unit
		GameObject.Find("MapGenerator").GetComponent<SightClass>().GatherVisibility();
	}
	
	//Network RPC call to set the player unit to moving in the game
	[RPC]
	public void SetMoving()
	{
		isMoving = true;
	}
	
	//Overloaded Method
	public void Move()
	{
		Move(locationX, locationY);
	}

	//Sets the unit's tile location on every side of the network
	public void ChangeLocation(int tempX, int tempY)
	{
		// AllBuffered runs this on every peer, including this one, and replays it for peers that
		// join later.
		networkView.RPC("NetworkChangeLocation", RPCMode.AllBuffered, tempX, tempY);
	}

	[RPC]
	private void NetworkChangeLocation(int tempX, int tempY)
	{
		locationX = tempX;
		locationY = tempY;
	}

	//Turns off the walking dust and the hit particle effects
	public void disableParticles()
	{
		particleDustWalking.GetComponent<ParticleSystem> ().enableEmission = false;
		particleHitEffect.transform.GetChild (0).GetComponent<ParticleEmitter> ().enabled = false;
		particleHitEffect.transform.GetChild (1).GetComponent<ParticleEmitter> ().enabled = false;
	}
	
	//PRECONDITION: Player has more stamina than the cost to move to a desired tile
	//POSTCONDITION: The player will begin moving towards the desired tile and its particle effects and locations are initiated
	//PARAMETERS: Destination TileX and TileY within the Hexagonal Grid System
	public void Move(int tileX, int tileY)
	{
		particleDustWalking.GetComponent<ParticleSystem> ().enableEmission = true;
		// The walking dust is shown for 2.5 seconds and then turned off by disableParticles.
		Invoke ("disableParticles", 2.5f);

        networkView.RPC("NetworkMove", RPCMode.AllBuffered, tileX, tileY);
    }

	//PRECONDITION: isMoving is True
	//POSTCONDITION: The player's X and Z values are increased or decreased depending on the setup within Update() 
   	//PARAMETERS: Tile locations within 2D HexGridV2 array so the player can obtain the destination point
    public void GetStack(int tileX, int tileY)
    {
        // Tiles are found by GameObject name in the form "x y".
        GameObject lastTile = GameObject.Find(tileX + " " + tileY).transform.GetChild(0).gameObject;

        for (GameObject c = lastTile; c.GetComponent<TileInfo>().previousTile != null; c = c.GetComponent<TileInfo>().previousTile)
        {
            Pathfinding tempPath;
            tempPath.position = c.transform.position;
            tempPath.angle = 0;
            path.Push(tempPath);

            networkView.RPC("SetStack", RPCMode.OthersBuffered, tempPath.position);
        }
        // Clears the grid only after the links have been read, because clearing nulls
        // previousTile.
        RemoveMovementGrid();
    }
    
    //PRECONDITION: The server is currently pushing the position of where the player will be moving to in the Hexagonal System
    //POSTCONDITION: The client will be able to see the same information on its side once a player has decided to move to a tile
    //PARAMETERS: Position from the server to give towards the client
    [RPC]
    public void SetStack(Vector3 temp)
    {
       	Pathfinding tempPath;
		tempPath.position = temp;
		tempPath.angle = 0;
		path.Push(tempPath);
    }
    
    //PRECONDITION: There is an object belonging to playerOne or playerTwo that is selected and trying to move to a tile or it is the enemy's turn
   	//POSTCONDITION: The player will start moving to its destination and its movement grid is removed. 
   	//PARAMETERS: Destination TileX and TileY within the Hexagonal Grid System
    [RPC]
    public void NetworkMove(int tileX, int tileY)
    {
        // Runs on every peer. The grid around the old location is cleared before the location
        // fields are overwritten, then occupancy and sight are updated at the new tile. Nothing is
        // moved unless both the target tile and the current tile can be found by name.
        tileScript = GameObject.Find("MapGenerator").GetComponent<MapGeneration>();
        if (GameObject.Find(tileX + " " + tileY) != null && GameObject.Find(locationX + " " + locationY) != null)
        {
            GameObject oldLocation = GameObject.Find(locationX + " " + locationY).transform.GetChild(0).gameObject;
            oldLocation.GetComponentInChildren<TileInfo>().LocalNullOccupied();

            RemoveMovementGrid();
            locationX = tileX;
            locationY = tileY;

            GameObject.Find(locationX + " " + locationY).GetComponentInChildren<TileInfo>().SetOccupied(gameObject);
			GameObject temp = GameObject.Find("MapGenerator");
			temp.GetComponent<SightClass>().RemoveVisibility(sightRange, locationX, locationY);
            isMoving = true;
        }
		GameObject.Find("MapGenerator").GetComponent<SightClass>().GatherVisibility();
    }

	//Overloaded Spawn Method
	public void Spawn(int tileX, int tileY)
	{
		networkView.RPC("NetworkSpawn", RPCMode.AllBuffered, tileX, tileY);
	}
	
	//PRECONDITION: The user has selected to recruit a player or build a player within its base HomeBaseScript.cs
	//POSTCONDITION: Upon Recruit or Create, the units that spawn will arrive at the HomeBaseScript.cs's location with smooth 
	//               particle effects and a move grid will display for the unit's stamina
	[RPC]
	public void NetworkSpawn(int tileX, int tileY)
	{
		particleDustWalking.GetComponent<ParticleSystem> ().enableEmission = false;
		particleHitEffect.transform.GetChild (0).GetComponent<ParticleEmitter> ().enabled = false;
		particleHitEffect.transform.GetChild (1).GetComponent<ParticleEmitter> ().enabled = false;

		tileScript = GameObject.Find("MapGenerator").GetComponent<MapGeneration> ();
		if(GameObject.Find(locationX + " " + locationY) != null)
		{
			GameObject oldLocation = GameObject.Find(locationX + " " + locationY);
			oldLocation.GetComponentInChildren<TileInfo>().LocalNullOccupied();

			RemoveMovementGrid ();
			locationX = tileX;
			locationY = tileY;

			GameObject.Find(locationX + " " + locationY).GetComponentInChildren<TileInfo>().SetOccupied(gameObject);
			transform.position = new Vector3(tileScript.hexGridV2[locationX, locationY].transform.FindChild("HexTile").GetComponent<TileInfo>().x, transform.position.y, 
			                                 tileScript.hexGridV2[locationX, locationY].transform.FindChild("HexTile").GetComponent<TileInfo>().y);
			GameObject temp = GameObject.Find("MapGenerator");
			temp.GetComponent<SightClass>().RemoveVisibility(sightRange, locationX, locationY);
		}
		GameObject.Find("MapGenerator").GetComponent<SightClass>().GatherVisibility();
	}

	//PRECONDITION: Another known player has been clicked on by the user
	//POSTCONDITION: Returns true or false depending if the method was used to display the attack Grid
	public bool CanDisplayAttackGrid()
	{
		if(attackGrid)
		{
			RemoveAttackGrid();
			return attackGrid;
		}
		return !attackGrid;
	}

	//PRECONDITION: The player is not currently an attackable unit while checking and displaying whether the tiles are active or have an enemy player unit or not
	//POSTCONDITION: Returns a gridded attack map to the user so that the user can decide whether to attack or not.
	public void DisplayAttackGrid()
	{
		attackGrid = true;

		tileScript = GameObject.Find("MapGenerator").GetComponent<MapGeneration> ();
		GameObject[,] gridHex = tileScript.hexGridV2;
		//Temporary x and y start point have top chosen to display the attackGrid 
		List<Point> tileDepth = new List<Point>();

		int range = attackRange;

		//bottom right from player
		int lastX = locationX + range;
		int lastY = locationY;

		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < range; j++) {
				switch (i) {
				case 0:
					//move top-left
					lastX--;
					lastY++;
					Point newG;
					newG.x = lastX;
					newG.y = lastY;
					tileDepth.Add(newG);
					break;
				case 1:
					//move top
					lastX--;
					Point newG2;
					newG2.x = lastX;
					newG2.y = lastY;
					tileDepth.Add(newG2);
					break;
				case 2:
					//move top-right
					lastY--;
					Point newG3;
					newG3.x = lastX;
					newG3.y = lastY;
					tileDepth.Add(newG3);
					break;
				case 3:
					//move bottom-right
					lastX++;
					lastY--;
					Point newG4;
					newG4.x = lastX;
					newG4.y = lastY;
					tileDepth.Add(newG4);
					break;
				case 4:
					//move bottom
					lastX++;
					Point newG5;
					newG5.x = lastX;
					newG5.y = lastY;
					tileDepth.Add(newG5);
					break;
				case 5:
					//move bottom-left
					lastY++;
					Point newG6;
					newG6.x = lastX;
					newG6.y = lastY;
					tileDepth.Add(newG6);
					break;
				default:
					break;
				}
			}
		}

		//Pathfinding of the attackGrid via two points and the cube coordinate hexagon grid for the path
		int x1 = locationX;
		int y1 = locationY;
		// Cube coordinates with z = -x - y, so hex distance = (|dx| + |dy| + |dz|) / 2. For
		// example, from (5,5) to (7,4): dx = 2, dy = 1, dz = 1, so the distance is 2.
		int z1 = -x1-y1;

		for (int i = 0; i < tileDepth.Count; i++) {
			int x2 = tileDepth [i].x;
			int y2 = tileDepth [i].y;
			int z2 = -x2-y2;

			float distance = (System.Math.Abs((x1 - x2)) + System.Math.Abs((z1 - z2)) + System.Math.Abs((y1 - y2)))/2f;

			//begin from 1 after
			for (int j = attackRangeMin + 1; j <= distance; j++) {

				// An index outside hexGridV2 throws; the catch below ends that line.
				try{ 
				//every value from [x1][y1] to [x2][x2] needs to add as per distance between locations
				//DRAW ATTACK MAP !
				GameObject gridObj = gridHex[(int)System.Math.Round(x1 * (1 - j/distance) + (x2 * j/distance)), (int)System.Math.Round(y1 * (1 - j/distance) + (y2 * j/distance))];
					
					if (gridObj != null) {
						if (gridObj.transform.GetChild (0).GetComponent<TileInfo> ().activeTile) {

						//Set the Attack Percentage per space so that it shows the skillbased on the chart.
						int percentage = 0;
						// Hit chance by distance j. A unit with attackPercentage 90 gets 90 at j =
						// 1, 50 at j = 2 and 0 beyond. A unit with 80 loses 10 per step from j =
						// 3: j = 2 gives 90, j = 3 gives 80 and j = 5 gives 60. Any other
						// attackPercentage leaves 0.
						switch(attackPercentage)
						{
						case 90:
							if(j == 1)
							{
								percentage = 90;
							}
							else if(j == 2)
							{
								percentage = 50;
							}
							gridObj.transform.GetChild (0).GetComponent<TileInfo> ().attackPercentage = percentage;
							break;
						case 80:
							percentage = attackPercentage - (j -3) * 10;
							gridObj.transform.GetChild (0).GetComponent<TileInfo> ().attackPercentage = percentage;
							break;
						}

							gridObj.transform.GetChild (0).collider.renderer.material.color = Color.magenta;
							gridObj.transform.GetChild (0).GetComponent<TileInfo> ().attack = true;
							gridObj.transform.GetChild (0).GetComponent<TileInfo> ().TileUpdate ();
							
							// The first occupied active tile is still marked but ends the line, so
							// units behind it cannot be targeted.
							if (gridObj.transform.GetChild (0).GetComponent<TileInfo> ().GetOccupied () != null) {
								break;
							}
						} else {
							// An inactive tile always ends the line. It is marked only when it
							// holds something whose LightClass is enabled.
							if (gridObj.transform.GetChild (0).GetComponent<TileInfo> ().GetOccupied () != null) {
							try{ 
							if(gridObj.transform.GetChild (0).GetComponent<TileInfo> ().GetOccupied ().GetComponent<LightClass>().enabled)
							{
									//Set the Attack Percentage per space so that it shows the skillbased on the chart.
									int percentage = 0;
									switch(attackPercentage)
									{
									case 90:
										if(j == 1)
										{
											percentage = 90;
										}
										else if(j == 2)
										{
											percentage = 50;
										}
										gridObj.transform.GetChild (0).GetComponent<TileInfo> ().attackPercentage = percentage;
										break;
									case 80:
										percentage = attackPercentage - (j -3) * 10;
										gridObj.transform.GetChild (0).GetComponent<TileInfo> ().attackPercentage = percentage;
										break;
									}
								    gridObj.transform.GetChild (0).collider.renderer.material.color = Color.magenta;
								
								    gridObj.transform.GetChild (0).GetComponent<TileInfo> ().attack = true;
								    gridObj.transform.GetChild (0).GetComponent<TileInfo> ().TileUpdate ();
							   }
							   }catch{}
							}
							break;
						}
					}
				} catch {
					break;
				}   
			}
		}
	}

	//PRECONDITION: The player must be selected
	//POSTCONDITION: The attack display grid will be removed from the tiles on the map and no longer be seen
	public void RemoveAttackGrid()
	{
		tileScript = GameObject.Find("MapGenerator").GetComponent<MapGeneration> ();
		GameObject[,] gridHex = tileScript.hexGridV2;
		//Temporary x and y start point have top chosen to display the attackGrid 
		List<Point> tileDepth = new List<Point>();
		
		int range = attackRange;
		
		//bottom right from player
		int lastX = locationX + range;
		int lastY = locationY;
		
		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < range; j++) {
				switch (i) {
				case 0:
					//move top-left
					lastX--;
					lastY++;
					Point newG;
					newG.x = lastX;
					newG.y = lastY;
					tileDepth.Add(newG);
					break;
				case 1:
					//move top
					lastX--;
					Point newG2;
					newG2.x = lastX;
					newG2.y = lastY;
					tileDepth.Add(newG2);
					break;
				case 2:
					//move top-right
					lastY--;
					Point newG3;
					newG3.x = lastX;
					newG3.y = lastY;
					tileDepth.Add(newG3);
					break;
				case 3:
					//move bottom-right
					lastX++;
					lastY--;
					Point newG4;
					newG4.x = lastX;
					newG4.y = lastY;
					tileDepth.Add(newG4);
					break;
				case 4:
					//move bottom
					lastX++;
					Point newG5;
					newG5.x = lastX;
					newG5.y = lastY;
					tileDepth.Add(newG5);
					break;
				case 5:
					//move bottom-left
					lastY++;
					Point newG6;
					newG6.x = lastX;
					newG6.y = lastY;
					tileDepth.Add(newG6);
					break;
				default:
					break;
				}
			}
		}
		
		//Pathfinding of the attackGrid via two points and the cube coordinate hexagon grid for the path
		int x1 = locationX;
		int y1 = locationY;
		int z1 = -x1-y1;
		
		for (int i = 0; i < tileDepth.Count; i++) {
			int x2 = tileDepth [i].x;
			int y2 = tileDepth [i].y;
			int z2 = -x2-y2;
			
			float distance = (System.Math.Abs((x1 - x2)) + System.Math.Abs((z1 - z2)) + System.Math.Abs((y1 - y2)))/2f;
			
			//begin from 1 after
			for (int j = attackRangeMin + 1; j <= distance; j++) {
				
				try{ 
					//every value from [x1][y1] to [x2][x2] needs to add as per distance between locations
					GameObject gridObj = gridHex[(int)System.Math.Round(x1 * (1 - j/distance) + (x2 * j/distance)), (int)System.Math.Round(y1 * (1 - j/distance) + (y2 * j/distance))];

					if (gridObj != null) {
						if (gridObj.transform.GetChild (0).GetComponent<TileInfo> ().activeTile) {
							//Reset the Attack Percentage of the space
							int percentage = 0;
							gridObj.transform.GetChild (0).GetComponent<TileInfo> ().attackPercentage = percentage;

							gridObj.transform.GetChild (0).collider.renderer.material.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0.5f);
  							gridObj.transform.GetChild (0).collider.renderer.material.SetColor("_Emission", new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f));
							
							gridObj.transform.GetChild (0).GetComponent<TileInfo> ().attack = false;
							gridObj.transform.GetChild (0).GetComponent<TileInfo> ().TileUpdate ();
						} else {
							//Reset the Attack Percentage of the space
							gridObj.transform.GetChild (0).GetComponent<TileInfo> ().attackPercentage = 0;

							gridObj.transform.GetChild (0).collider.renderer.material.color = new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f);
  							gridObj.transform.GetChild (0).collider.renderer.material.SetColor("_Emission", new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f));
							gridObj.transform.GetChild (0).GetComponent<TileInfo> ().attack = false;
							
							gridObj.transform.GetChild (0).GetComponent<TileInfo> ().TileUpdate ();
							break;
						}
					}
				} 
				catch{ 
					break;
				}   
			}
		}
	}

	//POSTCONDITION: Check to see if the player has enough stamina to execute an attack on an enemy unit
	//RETURNS A BOOLEAN VALUE: If the player has enough stamina, a boolean True value will be stated.
	//			OTHERWISE a sound is played and a False boolean value will be stated.
	public bool CanAttack()
	{
		if(stamina >= attackCost)
		{
			return true;
		}
		PlaySound("NotEnoughStamina");
		return false;
	}
	
	//PRECONDITION: The player must have enough stamina to attack another player, there has to be a player within the player's attack range, and the player
	//				must be currently at its location on the hexagonal grid system
	//POSTCONDITION: Sounds, rotation and animation of the attack are played, the attack cost is removed and the player's attack stat is returned. 
	public int Attack(Vector3 opponentPosition)
	{
		//If the unit is a close ranged attack unit, play a sound effect dependent on the type of unit the user is playing with.
		if (name == "Scavenger(Clone)" || name == "Marauder(Clone)" || name == "Tinkerer(Clone)") 
		{
			if(name == "Marauder(Clone)" || name == "Tinkerer(Clone)")
			{
				networkView.RPC("NetworkPlaySound", RPCMode.AllBuffered, "Wrench");
			}
			else
			{
				networkView.RPC("NetworkPlaySound", RPCMode.AllBuffered, "Bat");
			}
			networkView.RPC ("SetAnimation", RPCMode.AllBuffered, "singlehit");
		} 
		//If the unit is a ranged attack unit, play a sound effect dependent on the type of unit the user is playing with.
		else if (name == "Punk(Clone)" || name == "HotShot(Clone)") 
		{
			if(name == "Punk(Clone)")
			{
				networkView.RPC("NetworkPlaySound", RPCMode.AllBuffered, "Nailgun");
			}
			else
			{
				networkView.RPC("NetworkPlaySound", RPCMode.AllBuffered, "Crossbow");
			}
			networkView.RPC ("SetAnimation", RPCMode.AllBuffered, "rangedattack");
		} 
		//2h Slam Attack with the one handed or bigger units
		else if (name == "Bouncer(Clone)") 
		{
			networkView.RPC("NetworkPlaySound", RPCMode.AllBuffered, "StompSign");
			networkView.RPC ("SetAnimation", RPCMode.AllBuffered, "2hattack");
		} 
		//Default to close ranged attack
		else 
		{
			networkView.RPC("NetworkPlaySound", RPCMode.AllBuffered, "Bat");
			networkView.RPC ("SetAnimation", RPCMode.AllBuffered, "singlehit");
		}

		//Face the opponent and remove the attack cost from the player's stamina
		networkView.RPC ("RotateInto", RPCMode.AllBuffered, opponentPosition);
		if(staminaCost)
		{
			stamina -= attackCost;
		}
		return attack;
	}

	//Rotation for facing the enemy unit
	[RPC]
	private void RotateInto(Vector3 opponentPosition)
	{
		// A max step of 360 radians turns the unit fully toward the target in one call.
		transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(transform.forward, opponentPosition - transform.position, 360,0));
	}
	
	//Damaged Method that plays a sound and the hit effects and passes the damage on to the other side
	public void Damaged(int damage)
	{
		health -= damage;
		// Switches both hit emitters on; the Invoke after it switches them off again 0.5 seconds
		// later.
		enableParticleEffects ();
		Invoke ("disableParticles", 0.5f);
		networkView.RPC ("NetworkPlaySound", RPCMode.AllBuffered, "Wrench");
		networkView.RPC ("SetAnimation", RPCMode.AllBuffered, "takedamage");
		// A unit that has died while hovered clears the hover cursor and the attacker's attack
		// grid.
		if (health <= 0) {
			OnMouseExit ();
		}
		networkView.RPC ("NetworkDamaged", RPCMode.OthersBuffered, damage);
	}

	private void enableParticleEffects()
	{
		particleHitEffect.transform.GetChild (0).GetComponent<ParticleEmitter> ().enabled = true;
		particleHitEffect.transform.GetChild (1).GetComponent<ParticleEmitter> ().enabled = true;
	}

	//Method that disables the gameObject's tag and collider if it has dies upon being damaged
	[RPC]
	public void KillUnit()
	{
		gameObject.tag = "Untagged";
		collider.enabled = false;
	}
	
	//Subclasses can override this and they are recognized via this class file
	//Method that sets the tile that the unit has died in to be unoccupied, removes the unit from the unit list and plays its death
	public virtual void OnUnitDeath()
	{
		GameObject oldLocation = GameObject.Find(locationX + " " + locationY);
		oldLocation.GetComponentInChildren<TileInfo>().NullOccupied();
		oldLocation.GetComponentInChildren<TileInfo>().OnDeath ();

		GameObject temp = GameObject.Find("MapGenerator");
		temp.GetComponent<SightClass>().RemoveVisibility(sightRange, locationX, locationY);

		GameObject temp2 = GameObject.Find("MapGenerator");
		temp2.GetComponent<UnitList>().RemoveMember(gameObject);

		isMoving = false;

		networkView.RPC ("StopMoving", RPCMode.AllBuffered);
		networkView.RPC ("SetAnimation", RPCMode.AllBuffered, "death");

		if (attackGrid) {
			RemoveAttackGrid();
		}
		
		if (moveGrid) {
			RemoveMovementGrid();
		}

		networkView.RPC ("KillUnit", RPCMode.AllBuffered);

		//Reaveal the player's vision when it has died
		GameObject.Find("MapGenerator").GetComponent<SightClass>().GatherVisibility();
		GameObject.Find("MapGenerator").GetComponent<SightClass>().GatherVisibility(gameObject);
	}

	//Network RPC call to state that the player has stopped moving 
	[RPC]
	private void StopMoving()
	{
		animation.Stop ();
		isMoving = false;
		transform.FindChild ("Aura").renderer.enabled = false;
	}
	
	//Method to show the dealt damage upon a player so other units can see what happened
	[RPC]
	public void NetworkDamaged(int damage)
	{
		health -= damage;
		animation.CrossFade("Damage");
		// Shows a "Ping" marker at height 14 above the hit unit.
		Instantiate(Resources.Load("Ping"), new Vector3(transform.position.x, 14, transform.position.z), Quaternion.identity);
		if(health <= 0)
		{
			OnUnitDeath();
		}
	}

	//Method used to display the abilities of the unit such as recruit if the player has been selected
	private void DisplayAction()
	{
		int i = 0;
		if (selected) {
						foreach (Ability ability in abilities) {
								if (GUI.Button (new Rect (200, 55 * (i + 1), 200, 50), ability.name)) {
										if (ability.canExecute ())
												ability.execute ();
								}
								i++;
						}
				}
	}
	
	//Overloaded Do Action Method that allows a player to use abilities created within a unit type later on if each unit has some sort of other ability than
	//just recruit
	private void DoAction(int i)
	{
		abilities[i].execute();
	}
	
	//Method that clears the attackGrid, moveGrid, and attackPercentage of each player unit.
	public void ClearGrid()
	{
		tileScript = GameObject.Find("MapGenerator").GetComponent<MapGeneration> ();
		GameObject[,] gridHex = tileScript.hexGridV2;
		moveGrid = false;
		attackGrid = false;
		
		for (int i = 0; i < tileScript.GetLength(); i++) {
			for (int j = 0; j < tileScript.GetWidth() + tileScript.GetLength() / 2; j++) {
				if(gridHex[i, j] != null)
				{
					Transform child = gridHex[i,j].transform.GetChild(0);
					child.GetComponent<TileInfo> ().movement = false;
					child.GetComponent<TileInfo> ().attack = false;
					child.GetComponent<TileInfo> ().attackPercentage = 0;
				}
			}
		}
	}

	//Method to clean the board from vision by setting every tile to not visible
	public void ClearSight()
	{
		tileScript = GameObject.Find("MapGenerator").GetComponent<MapGeneration> ();
		for (int i = 0; i < tileScript.GetLength(); i++) {
			for (int j = 0; j < tileScript.GetWidth() + tileScript.GetLength() / 2; j++) {
				if(tileScript.hexGridV2[i,j] != null)
				{
					tileScript.hexGridV2[i, j].GetComponentInChildren<TileInfo>().visible = false;
				}
			}
		}
	}
	
	//Method that updates every tile on the map
	public void SetTile()
	{
		for (int i = 0; i < tileScript.GetLength(); i++) {
			for (int j = 0; j < tileScript.GetWidth() + tileScript.GetLength() / 2; j++) {
				if(tileScript.hexGridV2[i,j] != null)
				{
					tileScript.hexGridV2[i, j].GetComponentInChildren<TileInfo>().TileUpdate();
				}
			}
		}
	}
	
	//PRECONDITION: The player must be stationed next to a survivor
	//POSTCONDITION: If the unit has enough stamina, the user has enough food, and does not have the max amount of players within the current match,
	//				  a boolean value of true is given. Otherwise the user will state a boolean value of false along with warning sounds.
	public bool CanRecruit()
	{
		int popNum = GameObject.Find ("Main Camera").GetComponent<SkinScript> ().memberList.Count;
		if (canRecruit && stamina >= recruitCost && popNum < 10 && GameObject.Find ("MapGenerator").GetComponent<ResourcesScript>().GetFoodCount() >= 2) {
						return true;
				}
		else
		{
			if(GameObject.Find ("MapGenerator").GetComponent<ResourcesScript> ().GetFoodCount () < 2)
			{
				PlaySound("NotEnoughFood");
			}
			else if(popNum >= 10)
			{
				PlaySound("NotEnoughPop");
			}
			else if(stamina < recruitCost)
			{
				PlaySound("NotEnoughStamina");
			}
		}
		return false;
	}
	
	//PRECONDITION: A survivor must be next to the unit
	//POSTCONDITION: The survivor is replaced by a new Scavenger unit for the user's team
	public void Recruit()
	{
		//If you can recruit the survivor, the player will take away food from the player's resource and the new unit will appear.
		if(CanRecruit())
		{
			if(staminaCost)
			{
				stamina -= recruitCost;
			}
			//subtract the resources from the bank
			GameObject.Find ("MapGenerator").GetComponent<ResourcesScript>().UseFood(2);
			
			//This creates a whole new player for anyone to play
			GameObject obj = (GameObject)Network.Instantiate (Resources.Load ("Scavenger"), 
		                                      new Vector3(canRecruit.transform.position.x, canRecruit.transform.position.y, canRecruit.transform.position.z),
		                                      canRecruit.transform.rotation, 0);

			//This adds the player into the list of pieces on the board to be moved by the server and client
			if (Network.peerType == NetworkPeerType.Server)
				obj.tag = "PlayerOne";
			else
				obj.tag = "PlayerTwo";

			// The location must be set before Spawn, because NetworkSpawn looks up the tile at
			// locationX/locationY and frees it before moving the unit there.
			obj.GetComponent<UnitBaseClass>().locationX = canRecruit.GetComponent<SurvivorScript>().locationX;
			obj.GetComponent<UnitBaseClass>().locationY = canRecruit.GetComponent<SurvivorScript>().locationY;
			// SetTeam sends NetworkStart, which sets the tag and team colours on every peer; the
			// local tag set above only covers this peer until that arrives.
			obj.GetComponent<UnitBaseClass>().SetTeam();
			obj.GetComponent<UnitBaseClass>().Spawn(obj.GetComponent<UnitBaseClass>().locationX, 
			                                        obj.GetComponent<UnitBaseClass>().locationY);

			GameObject temp = GameObject.Find("MapGenerator");
			temp.GetComponent<UnitList>().AddMember(obj);

			obj.GetComponent<UnitBaseClass>().SetOtherAnimation("recruiting");
			networkView.RPC ("SetAnimation", RPCMode.AllBuffered, "recruiting");
			networkView.RPC ("NetworkPlaySound", RPCMode.AllBuffered, "ScavenegerRecruit");
			// The survivor is destroyed only after its location has been copied, and canRecruit is
			// cleared so it is not used again.
			Network.Destroy(canRecruit.gameObject);
			canRecruit = null;
		}
	}

	//Method that regens the stamina of each unit by its regenStamina stat
	private void RegenStamina()
	{
		stamina += regenStamina;
		if (stamina > staminaTotal)
			stamina = staminaTotal;
	}

	//Method that regens the Health of a unit by 10% of its Total Health Stat
	private void RegenHealth()
	{
		health += (int)System.Math.Ceiling (healthTotal / 10d);
		if (health > healthTotal)
			health = healthTotal;
	}
	
	//PRECONDITION: Two integers that state locationX and locationY are not null
	//POSTCONDITION: The location is set when a player has moved from one location to another in order to state what tile is no longer occupied and what tile
	//				 the unit is currently on
	public void SetOccupied(int tempTileX, int tempTileY)
	{
		networkView.RPC("NetworkSetOccupied", RPCMode.AllBuffered, tempTileX, tempTileY);
	}

	[RPC]
	private void NetworkSetOccupied(int tempTileX, int tempTileY)
	{
		GameObject.Find(tempTileX + " " + tempTileY).GetComponentInChildren<TileInfo>().SetOccupied(gameObject);
	}
	
	//Method that sets the team to be the server or client and its skin outline colors will promote what color the skin will be in appearance
	public void SetTeam()
	{
		bool isServer = false;
		if (Network.peerType == NetworkPeerType.Server)
			isServer = true;
		networkView.RPC ("NetworkStart", RPCMode.AllBuffered, isServer);
	}
	
	//Network Intantiate method that sets a Recruit ability to the character for creating new units to play with.
	void OnNetworkInstantiate (NetworkMessageInfo info) {
		Ability recruitAction = new Ability ();
		recruitAction.name = "Recruit";
		recruitAction.canExecute = CanRecruit;
		recruitAction.execute = Recruit;
		abilities.Add (recruitAction);
		ClassStart ();
	}
	
	//If the server is the one running this game, it will set itself to the skin it wears as the team it designates as being
	//on the server side.
	[RPC]
	private void NetworkStart(bool isServer)
	{
		if(isServer)
		{
			tag = ("PlayerOne");
			// Team colour goes on the outline of every material. The body colour slot differs per
			// unit type, and the material indices must match each model's material layout.
			foreach(Material mat in transform.FindChild("0Scavenger").renderer.materials)
			{
				mat.SetColor("_OutlineColor", Color.red);
			}
			switch(name)
			{
			case "Marauder(Clone)":
				transform.FindChild("0Scavenger").renderer.materials[1].SetColor ("_Color", Color.red);
				break;
			case "Punk(Clone)":
				transform.FindChild("0Scavenger").renderer.materials[0].SetColor ("_Color", Color.red);
				transform.FindChild("0Scavenger").renderer.materials[1].SetColor ("_Color", Color.red);
				break;
			case "Bouncer(Clone)":
				transform.FindChild("0Scavenger").renderer.materials[2].SetColor ("_Color", Color.red);
				break;
			case "HotShot(Clone)":
				transform.FindChild("0Scavenger").renderer.materials[1].SetColor ("_Color", Color.red);
				transform.FindChild("0Scavenger").renderer.materials[2].SetColor ("_Color", Color.red);
				break;
			case "Tinkerer(Clone)":
				transform.FindChild("0Scavenger").renderer.materials[0].SetColor ("_Color", Color.red);
				transform.FindChild("0Scavenger").renderer.materials[1].SetColor ("_Color", Color.red);
				break;
			case "Scavenger(Clone)":
				transform.FindChild("0Scavenger").renderer.materials[1].SetColor ("_Color", Color.red);
				break;
			}
		}
		else
		{
			tag = ("PlayerTwo");
			foreach(Material mat in transform.FindChild("0Scavenger").renderer.materials)
			{
				mat.SetColor("_OutlineColor", Color.blue);
			}
			switch(name)
			{
			case "Marauder(Clone)":
				transform.FindChild("0Scavenger").renderer.materials[1].SetColor ("_Color", Color.blue);
				break;
			case "Punk(Clone)":
				transform.FindChild("0Scavenger").renderer.materials[0].SetColor ("_Color", Color.blue);
				transform.FindChild("0Scavenger").renderer.materials[1].SetColor ("_Color", Color.blue);
				break;
			case "Bouncer(Clone)":
				transform.FindChild("0Scavenger").renderer.materials[2].SetColor ("_Color", Color.blue);
				break;
			case "HotShot(Clone)":
				transform.FindChild("0Scavenger").renderer.materials[1].SetColor ("_Color", Color.blue);
				transform.FindChild("0Scavenger").renderer.materials[2].SetColor ("_Color", Color.blue);
				break;
			case "Tinkerer(Clone)":
				transform.FindChild("0Scavenger").renderer.materials[0].SetColor ("_Color", Color.blue);
				transform.FindChild("0Scavenger").renderer.materials[1].SetColor ("_Color", Color.blue);
				break;
			case "Scavenger(Clone)":
				transform.FindChild("0Scavenger").renderer.materials[1].SetColor ("_Color", Color.blue);
				break;
			}
		}
	}

	//Update Method that takes the test of time when the game is processing!
	void Update ()
	{
		ClassUpdate ();
	}
	
	//PRECONDITION: The player needs to be clicked on
	//POSTCONDITION: Sound files corresponding to one of six sound files
	public void PlaySelect()
	{
		switch(name)
		{
		case "Scavenger(Clone)":
			PlaySound("ScavenegerSelect");
			break;
		case "Marauder(Clone)":
			PlaySound("MarauderSelect");
			break;
		case "Tinkerer(Clone)":
			PlaySound("TinkererSelect");
			break;
		case "Punk(Clone)":
			PlaySound("PunkSelect");
			break;
		case "HotShot(Clone)":
			PlaySound("HotshotSelect");
			break;
		case "Bouncer(Clone)":
			PlaySound("BouncerSelect");
			break;
		}
	}

	//Overloaded Method
	public void PlaySound(string soundName)
	{
		networkView.RPC ("NetworkPlaySound", RPCMode.AllBuffered, soundName);
	}
	
	//PRECONDITION: There is a string soundName passed into the method
	//POSTCONDITION: An audio clip will be played if a unit is alive. Otherwise no sound will be played
	[RPC]
	public void NetworkPlaySound(string soundName)
	{
		if (GetComponentInChildren<SkinnedMeshRenderer> ().renderer.enabled) {
						switch (soundName) {
						case "Walking":
								audio.clip = audioWalking;
								audio.loop = true;
								audio.Play ();
								break;

						case "BouncerSelect":
								audio.clip = audioBouncerSelect;
								audio.loop = false;
								audio.Play ();
								break;
						case "BouncerMiss":
								audio.clip = audioBouncerMiss;
								audio.loop = false;
								audio.Play ();
								break;
						case "BouncerUpgrade":
								audio.clip = audioBouncerUpgrade;
								audio.loop = false;
								audio.Play ();
								break;

						case "HotshotMiss":
								audio.clip = audioHotshotMiss;
								audio.loop = false;
								audio.Play ();
								break;
						case "HotshotSelect":
								audio.clip = audioHotshotSelect;
								audio.loop = false;
								audio.Play ();
								break;
						case "HotshotUpgrade":
								audio.clip = audioHotshotupgrade;
								audio.loop = false;
								audio.Play ();
								break;

						case "MarauderMiss":
								audio.clip = audioMarauderMiss;
								audio.loop = false;
								audio.Play ();
								break;
						case "MarauderSelect":
								audio.clip = audioMarauderSelect;
								audio.loop = false;
								audio.Play ();
								break;
						case "MarauderUpgrade":
								audio.clip = audioMarauderUpgrade;
								audio.loop = false;
								audio.Play ();
								break;

						case "PunkMiss":
								audio.clip = audioPunkMiss;
								audio.loop = false;
								audio.Play ();
								break;
						case "PunkSelect":
								audio.clip = audioPunkSelect;
								audio.loop = false;
								audio.Play ();
								break;
						case "PunkUpgrade":
								audio.clip = audioPunkUpgrade;
								audio.loop = false;
								audio.Play ();
								break;

						case "TinkererSelect":
								audio.clip = audioTinkererSelect;
								audio.loop = false;
								audio.Play ();
								break;
						case "TinkererMiss":
								audio.clip = audioTinkererMiss;
								audio.loop = false;
								audio.Play ();
								break;
						case "TinkererUpgrade":
								audio.clip = audioTinkererUpgrade;
								audio.loop = false;
								audio.Play ();
								break;
						case "TinkererMakeWeapon":
								audio.clip = audioTinkererMakeWeapon;
								audio.loop = false;
								audio.Play ();
								break;
						case "TinkererRepairLight":
								audio.clip = audioTinkererRepair;
								audio.loop = false;
								audio.Play ();
								break;

						case "ScavenegerSelect":
								audio.clip = audioScavengerSelect;
								audio.loop = false;
								audio.Play ();
								break;
						case "ScavenegerScavenge":
								audio.clip = audioScavengerScavenge;
								audio.loop = false;
								audio.Play ();
								break;
						case "ScavenegerMiss":
								audio.clip = audioScavengerMiss;
								audio.loop = false;
								audio.Play ();
								break;
						case "ScavenegerRecruit":
								audio.clip = audioScavengerRecruit;
								audio.loop = false;
								audio.Play ();
								break;

						case "Bat":
								audio.clip = audioBat;
								audio.loop = false;
								audio.Play ();
								break;
						case "Click":
								audio.clip = audioClick;
								audio.loop = false;
								audio.Play ();
								break;
						case "Crossbow":
								audio.clip = audioCrossbow;
								audio.loop = false;
								audio.Play ();
								break;
						case "Miss":
								audio.clip = audioMiss;
								audio.loop = false;
								audio.Play ();
								break;
						case "Nailgun":
								audio.clip = audioNailgun;
								audio.loop = false;
								audio.Play ();
								break;
						case "StompSign":
								audio.clip = audioStompSign;
								audio.loop = false;
								audio.Play ();
								break;
						case "Wrench":
								audio.clip = audioWrench;
								audio.loop = false;
								audio.Play ();
								break;
						case "HitCrossBow":
								audio.clip = audioWrench;
								audio.loop = false;
								audio.Play ();
								break;
						case "HitNailGun":
			
								audio.clip = audioWrench;
								audio.loop = true;
								audio.Play ();
								break;
						case "NotEnoughScrap":
								audio.clip = audioNotEnoughScrap;
								audio.loop = false;
								audio.Play ();
								break;
						case "NotEnoughPop":
								audio.clip = audioNotEnoughPop;
								audio.loop = false;
								audio.Play ();
								break;
						case "NotEnoughFood":
								audio.clip = audioNotEnoughFood;
								audio.loop = false;
								audio.Play ();
								break;
						case "NotEnoughStamina":
								audio.clip = audioNotEnoughStamina;
								audio.loop = false;
								audio.Play ();
								break;
						default:
								audio.Stop ();
								break;
						}
				}
		}
	
	//Overloaded Method
	public void SetOtherAnimation(string animationType)
	{
		networkView.RPC ("SetAnimation", RPCMode.AllBuffered, animationType);
	}
	
	//Network Call to set the animation for the player unit
	[RPC]
	public void SetAnimation(string animationType)
	{
		switch(animationType)
		{
		case "idle":
			animation.CrossFade ("Idle1");
			break;
		case "walk":
			animation.CrossFade ("Run");
			break;
		case "singlehit":
			animation["Attack1"].wrapMode = WrapMode.Once;
			animation.CrossFade ("Attack1");
			break;
		case "takedamage":
			animation["Damage"].wrapMode = WrapMode.Once;
			animation.CrossFade ("Damage");
			break;
		case "scavenge":
			animation["StartScavenge"].wrapMode = WrapMode.Once;
			animation.CrossFade ("StartScavenge");
			break;
		case "scavengeloop":
			animation["ScavengeLoop"].wrapMode = WrapMode.Loop;
			animation.CrossFade ("ScavengeLoop");
			break;
		case "scavengedone":
			animation["ScavengeEnd"].wrapMode = WrapMode.Once;
			animation.CrossFade ("ScavengeEnd");
			break;
		case "death":
			animation["Death"].wrapMode = WrapMode.Once;
			animation.CrossFade ("Death");
			break;
		case "recruiting":
			animation["Recruit"].wrapMode = WrapMode.Once;
			animation.CrossFade ("Recruit");
			break;
		case "rangedattack":
			animation["RangedAttack"].wrapMode = WrapMode.Once;
			animation.CrossFade ("RangedAttack");
			break;
		case "2hattack":
			animation["2HAttack"].wrapMode = WrapMode.Once;
			animation.CrossFade ("2HAttack");
			break;
		case "run":
			animation.CrossFade ("Run");
			break;
		default:
			animation.CrossFade ("Idle2");
			break;
		}
	}
	
	//POSTCONDITION: Each cycle the unit may play an idle animation, regens its stamina (and health when allowed), refreshes its movement grid
	//				 when selected and records whether its health is low.
	public void CycleTick()
	{
		// Roughly a 10% chance per cycle to play the alternate idle animation while standing.
		if (!isMoving && Random.Range (0, 100) < 10) 
		{
			networkView.RPC ("SetAnimation", RPCMode.AllBuffered, "Idle2");
		}
		RegenStamina ();
		if (selected && !isMoving && !attackGrid) 
		{
			// The grid is removed first so tiles outside the new, possibly larger reach do not
			// keep stale marks.
			RemoveMovementGrid();
			DisplayMovementGrid ();
		}
		if (regenHealth) {
						RegenHealth ();
				}
		// lowHealth is 1 below a quarter of max health. For example, with max health 40, health 9
		// adds 1 to every movement step's cost.
		if(health < healthTotal/4f)
		{
			lowHealth = 1;
		}
		else
		{
			lowHealth = 0;
		}
		ClassCycleTick ();
	}
	
	//PRECONDITION: The unit is within 13.5 units of its own HomeBaseScript to be in its base.
	//POSTCONDITION: The player will regen health if it is in its base and no enemy is in the base, and a moving unit walks
	//				 along its path one tile at a time.
	void FixedUpdate()
	{
		// A dead unit is untagged, so it has no home base to look up.
		if (tag == "Untagged")
		{
			return;
		}
		// The home base is found by tag, as this unit's tag plus "Base". Health regeneration is on
		// only within 13.5 world units of the base while no enemy is inside it.
		GameObject temp = GameObject.FindGameObjectWithTag (tag + "Base");
		if(Mathf.Abs(Vector3.Distance (temp.transform.position, transform.position)) < 13.5f)
		{
			inBase = true;
		}
		else
			inBase = false;

		if (temp.GetComponent<HomeBaseScript>().enemyInBase == 0 && inBase) 
		{
			networkView.RPC ("SetRegenHealth", RPCMode.AllBuffered, true);
		} 
		else
		{
			networkView.RPC ("SetRegenHealth", RPCMode.AllBuffered, false);
		}

		if(isMoving)
		{
			networkView.RPC("SetAnimation", RPCMode.AllBuffered, "walk");
			networkView.RPC ("NetworkPlaySound", RPCMode.AllBuffered, "Walking");
			if (path.Count != 0) 
			{
				float angleRad;
				Pathfinding nextStep = path.Peek();
				angleRad = Vector3.Angle(nextStep.position - transform.position, transform.forward);
				// The unit first turns until it faces the next tile within 5 degrees, then moves
				// at 7 units per second. The tile is popped once the unit is within 0.1 of it, and
				// the last pop ends the move and redraws the grid if the unit is selected.
				if(angleRad > 5f && angleRad != 90f)
				{
					transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(transform.forward, path.Peek().position - transform.position, 7f * Time.deltaTime, 0));
				}
				else if(Vector3.Distance(transform.position, path.Peek().position) > 0.1)
				{
					transform.position = Vector3.MoveTowards (transform.position, path.Peek().position, 7f * Time.deltaTime);
				}
				else
				{
					path.Pop();
					if (path.Count == 0) 
					{
						if (selected) 
						{
							DisplayMovementGrid ();
						}
						networkView.RPC ("NetworkPlaySound", RPCMode.AllBuffered, string.Empty);
						networkView.RPC ("SetAnimation", RPCMode.AllBuffered, "idle");
						isMoving = false;
					}
				}
	
			} else 
			{
				
				if (selected) {
					DisplayMovementGrid ();
				}
				networkView.RPC ("NetworkPlaySound", RPCMode.AllBuffered, string.Empty);
				networkView.RPC ("SetAnimation", RPCMode.AllBuffered, "idle");
				isMoving = false;
			}
		} 
		else if(!animation.isPlaying && tag != "Untagged" && isMoving == false)
		{
				networkView.RPC ("NetworkPlaySound", RPCMode.AllBuffered, string.Empty);
				networkView.RPC("SetAnimation", RPCMode.AllBuffered, "idle");
		}

		// gridDisplayed makes this draw happen at most once; a movement grid takes priority over
		// an attack grid.
		if (moveGrid && !gridDisplayed) {
						DisplayMovementGrid ();
			gridDisplayed = true;
				} 
		else if (attackGrid && !gridDisplayed) 
		{
			DisplayAttackGrid ();
			gridDisplayed = true;
				}

		ClassFixedUpdate ();
	}
	
	//PRECONDITION: The unit enters a building, a survivor or a light
	//POSTCONDITION: The roof of a building is hidden, a survivor can be recruited and an enemy lamp is lit
	void OnTriggerEnter(Collider collide)
	{
		if (collide.transform.tag == "Building" || collide.transform.tag == "BigBuilding") 
		{
			collide.transform.FindChild("Walls").FindChild("Roof").collider.enabled = false;
			collide.transform.FindChild("Walls").FindChild("Roof").renderer.enabled = false;
			collide.transform.FindChild("Walls").FindChild("Roof").gameObject.layer = 2;
			if(!collide.GetComponent<Building>().scavenged)
			{
				collide.transform.FindChild("UIRing").renderer.enabled = true;
			}
		}
		if (collide.transform.tag == "Survivor") 
		{
			canRecruit = collide.gameObject;
		}
		if (collide.transform.tag == "Light")
		{
			if(collide.transform.GetComponent<LightClass>().setup && collide.transform.GetComponent<LightClass>().player != tag)
			{
				collide.transform.GetComponent<LightClass>().LightLamp();
			}
		}
		ClassTriggerEnter (collide);
	}
	
	//PRECONDITION: The unit is staying inside a building
	//POSTCONDITION: The user will not see the building roof while the unit is inside
	void OnTriggerStay(Collider collide)
	{
		if (collide.transform.tag == "Building" || collide.transform.tag == "BigBuilding") 
		{
			collide.transform.FindChild("Walls").FindChild("Roof").renderer.enabled = false;
			collide.transform.FindChild("Walls").FindChild("Roof").gameObject.layer = 2;
			if(!collide.GetComponent<Building>().scavenged)
			{
				collide.transform.FindChild("UIRing").renderer.enabled = true;
			}
		}
	}

	//Network Call method that sets the Decision boolean based upon on the surroundings and condtions to a player unit
	[RPC]
	private void SetRegenHealth(bool tempBool)
	{
		regenHealth = tempBool;
	}
	
	//PRECONDITION: The unit leaves a building or a survivor
	//POSTCONDITION: The roof will show again and the survivor can no longer be recruited 
	void OnTriggerExit(Collider collide)
	{
		if (collide.transform.tag == "Building" || collide.transform.tag == "BigBuilding") 
		{
				collide.transform.FindChild("Walls").FindChild("Roof").collider.enabled = true;
				collide.transform.FindChild("Walls").FindChild("Roof").renderer.enabled = true;
				collide.transform.FindChild("Walls").FindChild("Roof").gameObject.layer = 0;
				collide.transform.FindChild("UIRing").renderer.enabled = false;
		}
		if (collide.transform.tag == "Survivor") 
		{
			canRecruit = null;
		}
		ClassTriggerExit (collide);
	}

	//PRECONDITION: The cursor of the user is hovering on an enemy player unit
	//POSTCONDITION: The attack grid of the selected unit is shown and the chance to hit the hovered unit is displayed above it.
	void OnMouseEnter()
	{	
		chanceToHit = gameObject.transform.FindChild("HitChance");
		TextMesh displayText = (TextMesh) chanceToHit.GetComponent("TextMesh");
		int testPercentage = 0;
		
		if (Network.peerType == NetworkPeerType.Server && tag != "PlayerOne")
		{	
			Cursor.SetCursor(cursorTexture, new Vector2(0,0), CursorMode.Auto);
			GameObject[] playerUnits;
			if(Network.peerType == NetworkPeerType.Server)
			{
				playerUnits = GameObject.FindGameObjectsWithTag("PlayerOne");
			}
			else
			{
				playerUnits = GameObject.FindGameObjectsWithTag("PlayerTwo");
			}
			
			foreach (GameObject obj in playerUnits) 
			{
				if (obj.GetComponent<UnitBaseClass>().GetSelected())
				{				
					obj.GetComponent<UnitBaseClass>().RemoveMovementGrid();
					obj.GetComponent<UnitBaseClass>().DisplayAttackGrid();
				}
			}
			int tileX = gameObject.GetComponent<UnitBaseClass>().locationX;
			int tileY = gameObject.GetComponent<UnitBaseClass>().locationY;
			GameObject selectedTile = GameObject.Find(tileX + " " + tileY);
			testPercentage = (int)selectedTile.transform.GetChild(0).GetComponent<TileInfo>().attackPercentage;
			string testPercentageText = testPercentage.ToString();
			testPercentageText += "%";
			displayText.text = testPercentageText;
			chanceToHit.renderer.enabled = true;	
		}
		else if(Network.peerType != NetworkPeerType.Server && tag != "PlayerTwo")
		{
			Cursor.SetCursor(cursorTexture, new Vector2(0,0), CursorMode.Auto);
			GameObject[] playerUnits;
			if(Network.peerType == NetworkPeerType.Server)
			{
				playerUnits = GameObject.FindGameObjectsWithTag("PlayerOne");
			}
			else
			{
				playerUnits = GameObject.FindGameObjectsWithTag("PlayerTwo");
			}
			
			foreach (GameObject obj in playerUnits) 
			{
				if (obj.GetComponent<UnitBaseClass>().GetSelected())
				{				
					obj.GetComponent<UnitBaseClass>().RemoveMovementGrid();
					obj.GetComponent<UnitBaseClass>().DisplayAttackGrid();
				}
			}
			int tileX = gameObject.GetComponent<UnitBaseClass>().locationX;
			int tileY = gameObject.GetComponent<UnitBaseClass>().locationY;
			GameObject selectedTile = GameObject.Find(tileX + " " + tileY);
			testPercentage = (int)selectedTile.transform.GetChild(0).GetComponent<TileInfo>().attackPercentage;
			string testPercentageText = testPercentage.ToString();
			testPercentageText += "%";
			displayText.text = testPercentageText;
			chanceToHit.renderer.enabled = true;
		}
	}
	
	//PRECONDITION: The cursor leaves the other player unit.
	//POSTCONDITION: The percentage text to hit will disappear and the attack grid will be removed as the cursor will return back to its previous style.
	void OnMouseExit()
	{
		if (Network.peerType == NetworkPeerType.Server && tag != "PlayerOne")
		{
			Cursor.SetCursor(null, new Vector2(0,0), CursorMode.Auto);
			GameObject[] playerUnits;
			if(Network.peerType == NetworkPeerType.Server)
			{
				playerUnits = GameObject.FindGameObjectsWithTag("PlayerOne");
			}
			else
			{
				playerUnits = GameObject.FindGameObjectsWithTag("PlayerTwo");
			}
			
			foreach (GameObject obj in playerUnits) 
			{
				if (obj.GetComponent<UnitBaseClass>().GetSelected())
				{
					obj.GetComponent<UnitBaseClass>().RemoveAttackGrid();
					if(!obj.GetComponent<UnitBaseClass>().isMoving)
					{
						obj.GetComponent<UnitBaseClass>().DisplayMovementGrid();
					}
				}
			}
		}
		else if(Network.peerType != NetworkPeerType.Server && tag != "PlayerTwo")
		{
			Cursor.SetCursor(null, new Vector2(0,0), CursorMode.Auto);
			GameObject[] playerUnits;
			if(Network.peerType == NetworkPeerType.Server)
			{
				playerUnits = GameObject.FindGameObjectsWithTag("PlayerOne");
			}
			else
			{
				playerUnits = GameObject.FindGameObjectsWithTag("PlayerTwo");
			}
			
			foreach (GameObject obj in playerUnits) 
			{
				if (obj.GetComponent<UnitBaseClass>().GetSelected())
				{
					obj.GetComponent<UnitBaseClass>().RemoveAttackGrid();
					if(!obj.GetComponent<UnitBaseClass>().isMoving)
					{
						obj.GetComponent<UnitBaseClass>().DisplayMovementGrid();
					}
				}
			}
		}
		chanceToHit.renderer.enabled = false;
	}
	
	void OnGUI() 
	{
	}
	
	//Structure used for recording a tile coordinate within the hexagonal grid
	private struct Point{
		public int x;
		public int y;
	}

	//Delegate method for stating if each method has the availablity to executing allowing us to recruit units
	public delegate bool CanExecute();
	//Delegate Method for executing the Recruit() method for the Ability struct type.
	public delegate void Execute();

	//Structure used for recording the Pathfinding of a player's walking when the player is told to move to a tile
	public struct Pathfinding{
		public Vector3 position;
		public float angle; 
	}

	//Structure used for implementing each Player's Ability stats
	public struct Ability{
		public string name;
		public CanExecute canExecute;
		public Execute execute;
	}
}
