/*
 * Gives the engineer unit its stats and six abilities: repairing a light it stands beside, and
 * crafting one of five weapons from scrap. Each ability pairs a CanX check, which plays a feedback
 * sound when it fails, with an X action that starts a job measured in cycle ticks. Trigger
 * callbacks track which light is in reach. ClassCycleTick counts the job down, keeps stamina at
 * zero and, when the job ends, adds the weapon to the shared resources or fixes the light.
 * ClassUpdate and ClassCycleTick together maintain the elapsed-time values that the getters
 * report.
 */
using UnityEngine;

public class EngineerClass : UnitBaseClass {

	private GameObject canRepairLight;
	private GameObject repairingLight;
	private Ability repairLightAbility;
	private Ability makeWrench;
	private Ability makeMachete;
	private Ability makeBattleAxe;
	private Ability makeNailGun;
	private Ability makeCrossbow;
	private int repairLightCost = Config.CLASSES.ENGINEER.REPAIR_LIGHT_COST;
	/// <summary>
	/// A repair lasts this many cycle ticks.
	/// </summary>
	private const int repairTimer = 3;
	
	private ResourcesScript resources;
	private int macheteCost = Config.CLASSES.ENGINEER.MACHETE_COST; 
	private int battleAxeCost = Config.CLASSES.ENGINEER.BATTLE_AXE_COST; 
	private int nailgunCost = Config.CLASSES.ENGINEER.NAILGUN_COST; 
	private int crossbowCost = Config.CLASSES.ENGINEER.CROSSBOW_COST;
	private int wrenchCost = Config.CLASSES.ENGINEER.WRENCH_COST;	
	private int macheteBuildTime = Config.CLASSES.ENGINEER.MACHETE_BUILD_TIME; 
	private int battleAxeBuildTime = Config.CLASSES.ENGINEER.BATTLE_AXE_BUILD_TIME;  
	private int nailgunBuildTime = Config.CLASSES.ENGINEER.NAILGUN_BUILD_TIME; 
	private int crossbowBuildTime = Config.CLASSES.ENGINEER.CROSSBOW_BUILD_TIME;
	private int wrenchBuildTime = Config.CLASSES.ENGINEER.WRENCH_BUILD_TIME;
	/// <summary>
	/// The item being crafted: 1 wrench, 2 machete, 3 battle axe, 4 nail gun, 5 crossbow, 0 none.
	/// These codes must match the switch in ClassCycleTick.
	/// </summary>
	private int currentBuildItem;
	private int buildCounter; 
	private int repairCounter;
	private float buildCounterTime;
	private float repairCounterTime;
	private bool isBuilding; 
	private bool isRepairing;
	/// <summary>
	/// Length in ticks of the current build or repair, shared by both jobs. It is used to derive
	/// elapsed time and GetMaxTime, and is reset to 0 when a job finishes.
	/// </summary>
	private int maxTime;

	//whatever unittype needs to be set,
	//also any variables within those class that 
	//need to be set per unit should be set in override void ClassStart ()
	public override void ClassStart () {
		// Every stat comes from the engineer config section, and each instance gets its own copy.
		stamina = Config.CLASSES.ENGINEER.STAMINA;
		staminaTotal = Config.CLASSES.ENGINEER.STAMINA_TOTAL;
		health = Config.CLASSES.ENGINEER.HEALTH;
		healthTotal = Config.CLASSES.ENGINEER.HEALTH_TOTAL;
		attack = Config.CLASSES.ENGINEER.ATTACK;
		attackRangeMin = Config.CLASSES.ENGINEER.ATTACK_RANGE_MIN;
		attackRange = Config.CLASSES.ENGINEER.ATTACK_RANGE;
		attackCost = Config.CLASSES.ENGINEER.ATTACK_COST;
		attackPercentage = Config.CLASSES.ENGINEER.ATTACK_PERCENTAGE;

		sightRange = Config.CLASSES.ENGINEER.SIGHT_RANGE;
		movementCost = Config.CLASSES.ENGINEER.MOVEMENT_COST;
		regenStamina = Config.CLASSES.ENGINEER.REGEN_STAMINA;
		selected = false;
		
		// Each ability links a check delegate to an action delegate and is appended to the
		// inherited abilities list, so list order follows the order of these blocks.
		repairLightAbility = new Ability ();
		repairLightAbility.name = "Repair Light";
		repairLightAbility.canExecute = CanRepairLight;
		repairLightAbility.execute = RepairLight;
		abilities.Add (repairLightAbility);
		
		makeWrench = new Ability ();
		makeWrench.name = "Make Wench";
		makeWrench.canExecute = CanMakeWrench;
		makeWrench.execute = MakeWrench;
		abilities.Add (makeWrench);
		
		makeMachete = new Ability ();
		makeMachete.name = "Make Machete";
		makeMachete.canExecute = CanMakeMachete;
		makeMachete.execute = MakeMachete;
		abilities.Add (makeMachete);
		
		makeBattleAxe = new Ability ();
		makeBattleAxe.name = "Make Battle Axe";
		makeBattleAxe.canExecute = CanMakeBattleAxe;
		makeBattleAxe.execute = MakeBattleAxe;
		abilities.Add (makeBattleAxe);
		
		makeNailGun = new Ability ();
		makeNailGun.name = "Make Nail Gun";
		makeNailGun.canExecute = CanMakeNailGun;
		makeNailGun.execute = MakeNailGun;
		abilities.Add (makeNailGun);

		makeCrossbow = new Ability ();		
		makeCrossbow.name = "Make Crossbow";
		makeCrossbow.canExecute = CanMakeCrossbow;
		makeCrossbow.execute = MakeCrossbow;
		abilities.Add (makeCrossbow);
		
		// Every crafting check and action reads this component, so ClassStart must run before any
		// ability is used.
		resources = GameObject.Find ("MapGenerator").GetComponent<ResourcesScript> ();
	}
	
	public bool CanRepairLight () {
		//if in range of a light then
		if (canRepairLight != null) {
			// The light in reach must be unlit, not set up and not destroyed, and the unit must
			// have at least repairLightCost stamina; full stamina is not required.
			if (canRepairLight.GetComponent <LightClass> ().lit == false 
			    && canRepairLight.GetComponent <LightClass> ().setup == false 
			    && canRepairLight.GetComponent <LightClass> ().destroyed == false
			    && stamina >= repairLightCost) {
				return true;
			}
		}
		// This runs even when no light is in reach, so low stamina alone triggers the sound.
		if (stamina < repairLightCost) {
			PlaySound ("NotEnoughStamina");
		}
		return false;
	}

	public void RepairLight () {
		if (CanRepairLight ()) {
			// Stamina is deducted only when the inherited staminaCost flag is set. In either case
			// the job length is repairTimer ticks.
			if (staminaCost) {
				stamina -= repairLightCost;
			}
			isRepairing = true;
			repairingLight = canRepairLight;
			maxTime = repairTimer;
			repairCounter = repairTimer;
		}
	}

	/// <summary>
	/// Crafting needs full stamina and enough scrap. Stamina is tested first, so when both are
	/// short only the stamina sound plays.
	/// </summary>
	public bool CanMakeWrench () {
		int cost = wrenchCost;
		if (resources.GetScrapCount () >= cost && stamina == staminaTotal) {
			return true;
		} else if (stamina < staminaTotal) {
			PlaySound ("NotEnoughStamina");
		} else if (resources.GetScrapCount () < cost) {
			PlaySound ("NotEnoughScrap");			
		}
		return false;
	}

	public void MakeWrench () {
		// isBuilding is checked after CanMakeWrench, so the feedback sounds still play while
		// another build is already running.
		if (CanMakeWrench () && isBuilding == false) {		
			// Crafting drains all stamina at once, and ClassCycleTick keeps it at zero until the
			// build ends.
			stamina = 0;
			resources.UseScrap (wrenchCost);
			isBuilding = true;
			buildCounter = wrenchBuildTime;
			maxTime = wrenchBuildTime;
			currentBuildItem = 1;
			
			// Clears any attack or movement grid on display, since the unit now has no stamina
			// left.
			if (attackGrid) {
				RemoveAttackGrid ();
			}
			if (moveGrid) {
				RemoveMovementGrid ();
			}
		} 			
	}

	/// <summary>
	/// Same rule as CanMakeWrench, using the machete cost.
	/// </summary>
	public bool CanMakeMachete () {
		int cost = macheteCost;
		if (resources.GetScrapCount () >= cost && stamina == staminaTotal) {
			return true;
		} else if (stamina < staminaTotal) {
			PlaySound ("NotEnoughStamina");
		} else if (resources.GetScrapCount () < cost) {
			PlaySound ("NotEnoughScrap");			
		}
		return false;
	}

	public void MakeMachete () {
		if (CanMakeMachete () && isBuilding == false) {		
			stamina = 0;
			resources.UseScrap (macheteCost);
			isBuilding = true;
			buildCounter = macheteBuildTime;
			maxTime = macheteBuildTime;
			currentBuildItem = 2;
			
			if (attackGrid) {
				RemoveAttackGrid ();
			}
			if (moveGrid) {
				RemoveMovementGrid ();
			}
		} 			
	}

	/// <summary>
	/// Same rule as CanMakeWrench, using the battle axe cost.
	/// </summary>
	public bool CanMakeBattleAxe () {
		int cost = battleAxeCost;
		if (resources.GetScrapCount () >= cost && stamina == staminaTotal) {
			return true;
		} else if (stamina < staminaTotal) {
			PlaySound ("NotEnoughStamina");
		} else if (resources.GetScrapCount () < cost) {
			PlaySound ("NotEnoughScrap");			
		}
		return false;
	}

	public void MakeBattleAxe () {
		if (CanMakeBattleAxe () && isBuilding == false) {		
			stamina = 0;
			resources.UseScrap (battleAxeCost);
			isBuilding = true;
			buildCounter = battleAxeBuildTime;
			maxTime = battleAxeBuildTime;
			currentBuildItem = 3;
			
			if (attackGrid) {
				RemoveAttackGrid ();
			}
			if (moveGrid) {
				RemoveMovementGrid ();
			}
		} 			
	}

	/// <summary>
	/// Same rule as CanMakeWrench, using the nail gun cost.
	/// </summary>
	public bool CanMakeNailGun () {
		int cost = nailgunCost;
		if (resources.GetScrapCount () >= cost && stamina == staminaTotal) {
			return true;
		} else if (stamina < staminaTotal) {
			PlaySound ("NotEnoughStamina");
		} else if (resources.GetScrapCount () < cost) {
			PlaySound ("NotEnoughScrap");			
		}
		return false;
	}

	public void MakeNailGun () {
		if (CanMakeNailGun () && isBuilding == false) {		
			stamina = 0;
			resources.UseScrap (nailgunCost);
			isBuilding = true;
			buildCounter = nailgunBuildTime;
			maxTime = nailgunBuildTime;
			currentBuildItem = 4;
			
			if (attackGrid) {
				RemoveAttackGrid ();
			}
			if (moveGrid) {
				RemoveMovementGrid ();
			}
		} 			
	}

	/// <summary>
	/// Same rule as CanMakeWrench, using the crossbow cost.
	/// </summary>
	public bool CanMakeCrossbow () {
		int cost = crossbowCost;
		if (resources.GetScrapCount () >= cost && stamina == staminaTotal) {
			return true;
		} else if (stamina < staminaTotal) {
			PlaySound ("NotEnoughStamina");
		} else if (resources.GetScrapCount () < cost) {
			PlaySound ("NotEnoughScrap");			
		}
		return false;
	}

	public void MakeCrossbow () {
		if (CanMakeCrossbow () && isBuilding == false) {		
			stamina = 0;
			resources.UseScrap (crossbowCost);
			isBuilding = true;
			buildCounter = crossbowBuildTime;
			maxTime = crossbowBuildTime;
			currentBuildItem = 5;
			
			if (attackGrid) {
				RemoveAttackGrid ();
			}
			if (moveGrid) {
				RemoveMovementGrid ();
			}
		} 			
	}
	
	/// <summary>
	/// Adds frame time between ticks so progress readouts move smoothly. Building takes precedence,
	/// so repair time does not advance while a build runs.
	/// </summary>
	public override void ClassUpdate () {
		if (isBuilding) {
			buildCounterTime += Time.deltaTime;
		}
		else if (isRepairing) {
			repairCounterTime += Time.deltaTime;
		}
	}

	public override void ClassFixedUpdate () {
	}

	//any classType unique variables must be changed was well
	public override void ClassTriggerEnter (Collider collide) {
		//if a collidable object is a 'Light', and the light is not setup yet
		if (collide.tag == "Light" && collide.transform.GetComponent <LightClass> ().setup == false) {
			// Only a light that is not yet set up becomes the repair target.
			canRepairLight = collide.gameObject;
		}
	}
	
	public override void ClassTriggerExit (Collider collide) {
		// Leaving any Light-tagged trigger clears the target.
		if (collide.tag == "Light") {
			canRepairLight = null;
		}
	}

	//any classType unique variables should be reset when staminaCurr restored
	//such as light, wall or barrier that can be built
	public override void ClassCycleTick () {
		if (isBuilding) {
			buildCounter--;
			// Resets the smoothed time to the whole ticks elapsed. For example, with maxTime 3 and
			// buildCounter now 2, it becomes SECONDS_PER_TICK * 1.
			buildCounterTime = Config.CYCLE.SECONDS_PER_TICK * (maxTime - buildCounter);
			stamina = 0;

			// AllBuffered sends the animation to every peer, including ones that join later.
			base.networkView.RPC("SetAnimation", RPCMode.AllBuffered, "scavengeloop");

			// When the counter reaches zero, the build is complete: the item matching
			// currentBuildItem is added and all job state is cleared.
			if (buildCounter == 0) {
				isBuilding = false;
				SetOtherAnimation("scavengedone");

				base.networkView.RPC("NetworkPlaySound", RPCMode.AllBuffered, "TinkererMakeWeapon");
				switch (currentBuildItem) {
				case 1: resources.AddWrench (); break;				
				case 2: resources.AddMachete (); break;
				case 3: resources.AddBattleAxe (); break;
				case 4: resources.AddNailGun (); break;
				case 5: resources.AddCrossbow (); break;
				default: break;
				}	
				
				currentBuildItem = 0;
				maxTime = 0;
				buildCounterTime = 0.0f;
			}
		}
		else if (isRepairing) {
			repairCounter--;
			// Same snapping as the build branch: repairTimer 3 with repairCounter 1 gives
			// SECONDS_PER_TICK * 2.
			repairCounterTime = Config.CYCLE.SECONDS_PER_TICK * (maxTime - repairCounter);
			
			base.networkView.RPC("SetAnimation", RPCMode.AllBuffered, "scavengeloop");

			stamina = 0;
			if (repairCounter == 0) {
				maxTime = 0;
				repairCounterTime = 0.0f;
				isRepairing = false;
				SetOtherAnimation("scavengedone");

				base.networkView.RPC("NetworkPlaySound", RPCMode.AllBuffered, "TinkererRepairLight");
				// The light is the one the repair started on, even if the unit has walked out of
				// its trigger since.
				repairingLight.GetComponent<LightClass>().FixLight(this.transform.tag);
			}
		}
	}
					
	public bool GetRepairing () {
		return isRepairing;
	}
	
	public bool GetCrafting () {
		return isBuilding;
	}
	
	public int GetMaxRepairTime () {
		return 9;
	}
	
	public int GetMaxTime () {
		// Converts the job length from ticks to seconds and truncates it. For example, 3 ticks at
		// 2.5 seconds per tick gives 7.
		return (int) (maxTime * Config.CYCLE.SECONDS_PER_TICK);
	}
	
	public float GetBuildTime () {
		return buildCounterTime;
	}
	
	public float GetRepairTime () {
		return repairCounterTime;
	}
}
