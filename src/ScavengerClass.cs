/*
 * Runs the scavenger unit's two timed jobs: looting a building it stands in, and turning itself
 * into one of five upgraded classes. Trigger callbacks set the target building in canScavenge, the
 * ability checks gate Scavenge and the five upgrades, and ClassCycleTick advances whichever job is
 * running once per game tick. ClassUpdate adds frame time to the display timers between ticks, and
 * each tick resets them from the tick counts. An upgrade spends resources and walks the unit
 * toward a fixed stack tile. When its countdown hits zero, the unit is replaced on the network by
 * the upgraded prefab and then destroyed.
 */
using UnityEngine;

public class ScavengerClass : UnitBaseClass {

    /// <summary>
    /// Ticks left on the running upgrade; ClassCycleTick subtracts one per tick and finishes the
    /// upgrade when it reaches exactly zero.
    /// </summary>
    int upgradeClassTime;
    private MapGeneration moveScript;

    /// <summary>
    /// Building this unit would scavenge. It is set when the unit enters a building's trigger and
    /// cleared when it leaves that same building.
    /// </summary>
    public GameObject canScavenge;
    public int scavengeCost = Config.CLASSES.SCAVENGER.SCAVENGE_COST;

    /// <summary>
    /// Name of the prefab loaded with Resources.Load when the upgrade completes, so it must match a
    /// resource name exactly.
    /// </summary>
    string upgradingClass = string.Empty;

    SkinScript actions;
    ResourcesScript resources;

    /// <summary>
    /// Each ability pairs a check delegate with an action delegate, and ClassStart adds them to the
    /// inherited abilities list.
    /// </summary>
    Ability scavengeAbility;
    Ability upgradeEngineerAbility;
    Ability upgradeLightMeleeAbility;
    Ability upgradeHeavyMeleeAbility;
    Ability upgradeLightRangedAbility;
    Ability upgradeHeavyRangedAbility;

    /// <summary>
    /// Food and scrap costs per upgrade path. Each CanUpgrade method compares them with the shared
    /// resource pool, and each Upgrade method spends them.
    /// </summary>
    int engineerFoodCost = Config.CLASSES.SCAVENGER.ENGINEER_FOOD_COST;
    int engineerScrapCost = Config.CLASSES.SCAVENGER.ENGINEER_SCRAP_COST;


    int lightMeleeFoodCost = Config.CLASSES.SCAVENGER.LIGHT_MELEE_FOOD_COST;
    int lightMeleeScrapCost = Config.CLASSES.SCAVENGER.LIGHT_MELEE_SCRAP_COST;

    int heavyMeleeFoodCost = Config.CLASSES.SCAVENGER.HEAVY_MELEE_FOOD_COST;
    int heavyMeleeScrapCost = Config.CLASSES.SCAVENGER.HEAVY_MELEE_SCRAP_COST;

    int lightRangedFoodCost = Config.CLASSES.SCAVENGER.LIGHT_RANGED_FOOD_COST;
    int lightRangedScrapCost = Config.CLASSES.SCAVENGER.LIGHT_RANGED_SCRAP_COST;

    int heavyRangedFoodCost = Config.CLASSES.SCAVENGER.HEAVY_RANGED_FOOD_COST;
    int heavyRangedScrapCost = Config.CLASSES.SCAVENGER.HEAVY_RANGED_SCRAP_COST;

    /// <summary>
    /// Set to true in ClassStart when this peer is the network server.
    /// </summary>
    bool server = false;
    bool isScavenging = false;

    bool isUpgrading = false;
    /// <summary>
    /// Ticks left on the current scavenge, copied from the building's own countdown on each tick.
    /// </summary>
    int scavengeTime;
    /// <summary>
    /// Total ticks of whichever job is running, scavenge or upgrade; elapsed time is derived from
    /// it, and it is reset to 0 when the job ends.
    /// </summary>
    int maxTime;

    /// <summary>
    /// Elapsed seconds for the progress display. They grow by frame time in ClassUpdate and are
    /// recalculated on each cycle tick.
    /// </summary>
    float scavengeTimer;
    float upgradeTimer;


    /// <summary>
    /// Loads the scavenger's stats from config, registers its six abilities, and caches the
    /// resource and skin components found by object name. The named objects "MapGenerator" and
    /// "Main Camera" must exist, or the GetComponent calls throw.
    /// </summary>
    public override void ClassStart()
    {
        stamina = Config.CLASSES.SCAVENGER.STAMINA;
        staminaTotal = Config.CLASSES.SCAVENGER.STAMINA_TOTAL;
        health = Config.CLASSES.SCAVENGER.HEALTH;
        healthTotal = Config.CLASSES.SCAVENGER.HEALTH_TOTAL;
        attack = Config.CLASSES.SCAVENGER.ATTACK;
        attackRangeMin = Config.CLASSES.SCAVENGER.ATTACK_RANGE_MIN;
        attackRange = Config.CLASSES.SCAVENGER.ATTACK_RANGE;
        attackCost = Config.CLASSES.SCAVENGER.ATTACK_COST;
        attackPercentage = Config.CLASSES.SCAVENGER.ATTACK_PERCENTAGE;
        sightRange = Config.CLASSES.SCAVENGER.SIGHT_RANGE;
        movementCost = Config.CLASSES.SCAVENGER.MOVEMENT_COST;
        regenStamina = Config.CLASSES.SCAVENGER.REGEN_STAMINA;
        selected = false;
        locationX = Config.CLASSES.SCAVENGER.LOCATION_X;
        locationY = Config.CLASSES.SCAVENGER.LOCATION_Y;

        // Ability order here is the order the abilities appear in the list.
        scavengeAbility.name = "Scavenge";
        scavengeAbility.canExecute = CanScavenge;
        scavengeAbility.execute = Scavenge;
        abilities.Add(scavengeAbility);

        upgradeEngineerAbility.name = "Upgrade Engineer";
        upgradeEngineerAbility.canExecute = CanUpgradeEngineer;
        upgradeEngineerAbility.execute = UpgradeEngineer;
        abilities.Add(upgradeEngineerAbility);

        upgradeLightMeleeAbility.name = "Upgrade Light Melee";
        upgradeLightMeleeAbility.canExecute = CanUpgradeLightMelee;
        upgradeLightMeleeAbility.execute = UpgradeLightMelee;
        abilities.Add(upgradeLightMeleeAbility);

        upgradeHeavyMeleeAbility.name = "Upgrade Heavy Melee";
        upgradeHeavyMeleeAbility.canExecute = CanUpgradeHeavyMelee;
        upgradeHeavyMeleeAbility.execute = UpgradeHeavyMelee;
        abilities.Add(upgradeHeavyMeleeAbility);

        upgradeLightRangedAbility.name = "Upgrade Light Ranged";
        upgradeLightRangedAbility.canExecute = CanUpgradeLightRanged;
        upgradeLightRangedAbility.execute = UpgradeLightRanged;
        abilities.Add(upgradeLightRangedAbility);

        upgradeHeavyRangedAbility.name = "Upgrade Heavy Ranged";
        upgradeHeavyRangedAbility.canExecute = CanUpgradeHeavyRanged;
        upgradeHeavyRangedAbility.execute = UpgradeHeavyRanged;
        abilities.Add(upgradeHeavyRangedAbility);

        resources = GameObject.Find("MapGenerator").GetComponent<ResourcesScript>();
        actions = GameObject.Find("Main Camera").GetComponent<SkinScript>();

        // Network.peerType is read once here; later code queries it again directly.
        if (Network.peerType == NetworkPeerType.Server)
        {
            server = true;
        }
    }

    /// <summary>
    /// Returns true only with a target building, enough stamina and no scavenge already running.
    /// The building must also be unscavenged and either idle or already occupied first by a unit
    /// with this unit's tag, so teammates can join.
    /// </summary>
    public bool CanScavenge()
    {
        if (canScavenge != null && stamina >= scavengeCost && !isScavenging)
        {
            // A building that is already scavenged is refused outright, before the idle and
            // teammate checks.
            if (canScavenge.GetComponent<Building>().scavenged)
            {
                return false;
            }
            else if (!canScavenge.GetComponent<Building>().isScavenging)
            {
                return true;
            }
            else if (canScavenge.GetComponent<Building>().occupied[0].tag == this.tag)
            {
                return true;
            }
        }
        // The stamina sound also plays when Scavenge re-runs this check. A missing target or a
        // busy building fails silently.
        if (stamina < scavengeCost)
        {
            PlaySound("NotEnoughStamina");
        }
        return false;
    }
    /// <summary>
    /// Starts a scavenge on the target building after re-checking CanScavenge. It then hands this
    /// unit to the building's timer and clears the selection so the player cannot give further
    /// orders.
    /// </summary>
    public void Scavenge()
    {
        if (CanScavenge())
        {
            // The inherited staminaCost flag decides whether scavenging spends stamina at all.
            if (staminaCost)
            {
                stamina -= scavengeCost;
            }
            isScavenging = true;
            // Both values start at the building's neededTime. ClassCycleTick later lowers
            // scavengeTime, so maxTime minus scavengeTime is the ticks already done.
            scavengeTime = canScavenge.GetComponent<Building>().neededTime;
            maxTime = canScavenge.GetComponent<Building>().neededTime;
            // The building's isScavenging flag is raised here, which makes CanScavenge reject
            // other units that are not of this unit's tag.
            canScavenge.GetComponent<Building>().StartTimer(gameObject);
            canScavenge.GetComponent<Building>().isScavenging = true;
            deselectAfterScavenge();
        }
    }

    /// <summary>
    /// Drops the unit from the camera's selection and removes its movement and attack grids and any
    /// pending action.
    /// </summary>
    private void deselectAfterScavenge()
    {
        actions.SetTribeMember(null);
        NotSelected();
        RemoveMovementGrid();
        RemoveAttackGrid();
        ClearAction();
    }

    
    #region CanUpgradeEngineer
    /// <summary>
    /// Needs at least one wrench, enough food and scrap, and the unit inside its base. Only the
    /// first missing resource gets a sound: with too little food and too little scrap, only the
    /// food sound plays. A missing wrench or being outside the base gives no sound.
    /// </summary>
    public bool CanUpgradeEngineer()
    {
        int foodUpgradeCost = engineerFoodCost;
        int scrapUpgradeCost = engineerScrapCost;

        if (resources.GetWrenchCount() > 0 &&
            resources.GetFoodCount() >= foodUpgradeCost &&
            resources.GetScrapCount() >= scrapUpgradeCost &&
            inBase)
        {
            return true;
        }
        if (resources.GetFoodCount() < foodUpgradeCost)
        {
            PlaySound("NotEnoughFood");
        }
        else if (resources.GetScrapCount() < scrapUpgradeCost)
        {
            PlaySound("NotEnoughScrap");
        }
        return false;
    }
    #endregion
    #region Upgrade Engineer
    /// <summary>
    /// Spends food, scrap and one wrench, then starts a countdown of ENGINEER_UPGRADE_TIME ticks
    /// that ends in the "Tinkerer" prefab. The unit is deselected, its grids are cleared, and it is
    /// sent to the stack tile.
    /// </summary>
    public void UpgradeEngineer()
    {
        if (CanUpgradeEngineer())
        {
            // Resources are spent at once, before the countdown starts; nothing here gives them
            // back.
            resources.UseFood(engineerFoodCost);
            resources.UseScrap(engineerScrapCost);
            resources.UseWrench();

            isUpgrading = true;
            upgradeClassTime = Config.CLASSES.SCAVENGER.ENGINEER_UPGRADE_TIME;
            // maxTime mirrors the full countdown so that upgradeTimer and GetMaxTime can report
            // progress.
            maxTime = upgradeClassTime;
            upgradingClass = "Tinkerer";
            NotSelected();
            ClearAction();
            // Grids are removed only if they exist, guarded by the inherited attackGrid and
            // moveGrid flags.
            if (attackGrid)
            {
                RemoveAttackGrid();
            }
            if (moveGrid)
            {
                RemoveMovementGrid();
            }
            MoveToTent();
        }
    }
    #endregion
    #region CanUpgradeMelee
    /// <summary>
    /// Same gate as CanUpgradeEngineer, but the item required is a machete.
    /// </summary>
    public bool CanUpgradeLightMelee()
    {
        int foodUpgradeCost = lightMeleeFoodCost;
        int scrapUpgradeCost = lightMeleeScrapCost;

        if (resources.GetMacheteCount() > 0 &&
            resources.GetFoodCount() >= foodUpgradeCost &&
            resources.GetScrapCount() >= scrapUpgradeCost &&
            inBase)
        {
            return true;
        }
        if (resources.GetFoodCount() < foodUpgradeCost)
        {
            PlaySound("NotEnoughFood");
        }
        else if (resources.GetScrapCount() < scrapUpgradeCost)
        {
            PlaySound("NotEnoughScrap");
        }

        return false;
    }
    #endregion
    #region Upgrade LightMelee
    /// <summary>
    /// Same flow as UpgradeEngineer: it spends a machete and the light-melee costs and ends in the
    /// "Marauder" prefab.
    /// </summary>
    public void UpgradeLightMelee()
    {
        if (CanUpgradeLightMelee())
        {
            resources.UseFood(lightMeleeFoodCost);
            resources.UseScrap(lightMeleeScrapCost);
            resources.UseMachete();

            isUpgrading = true;
            upgradeClassTime = Config.CLASSES.SCAVENGER.LIGHT_MELEE_UPGRADE_TIME;
            maxTime = upgradeClassTime;
            upgradingClass = "Marauder";
            NotSelected();
            ClearAction();
            if (attackGrid)
            {
                RemoveAttackGrid();
            }
            if (moveGrid)
            {
                RemoveMovementGrid();
            }
            MoveToTent();
        }
    }
    #endregion
    #region CanUpgradeHeavyMelee
    /// <summary>
    /// Same gate as CanUpgradeEngineer, but the item required is a battle axe.
    /// </summary>
    public bool CanUpgradeHeavyMelee()
    {
        int foodUpgradeCost = heavyMeleeFoodCost;
        int scrapUpgradeCost = heavyMeleeScrapCost;

        if (resources.GetBattleAxeCount() > 0 &&
            resources.GetFoodCount() >= foodUpgradeCost &&
            resources.GetScrapCount() >= scrapUpgradeCost &&
            inBase)
        {
            return true;
        }
        if (resources.GetFoodCount() < foodUpgradeCost)
        {
            PlaySound("NotEnoughFood");
        }
        else if (resources.GetScrapCount() < scrapUpgradeCost)
        {
            PlaySound("NotEnoughScrap");
        }

        return false;
    }
    #endregion
    #region Upgrade HeavyMelee
    /// <summary>
    /// Same flow as UpgradeEngineer: it spends a battle axe and ends in the "Bouncer" prefab after
    /// HEAVY_MELEE_UPGRADE_TIME ticks.
    /// </summary>
    public void UpgradeHeavyMelee()
    {
        if (CanUpgradeHeavyMelee())
        {
            resources.UseFood(heavyMeleeFoodCost);
            resources.UseScrap(heavyMeleeScrapCost);
            resources.UseBattleAxe();

            isUpgrading = true;
            upgradeClassTime = Config.CLASSES.SCAVENGER.HEAVY_MELEE_UPGRADE_TIME;
            maxTime = upgradeClassTime;
            upgradingClass = "Bouncer";
            NotSelected();
            ClearAction();
            if (attackGrid)
            {
                RemoveAttackGrid();
            }
            if (moveGrid)
            {
                RemoveMovementGrid();
            }
            MoveToTent();
        }
    }
    #endregion
    #region CanUpgradeLightRanged
    /// <summary>
    /// Same gate as CanUpgradeEngineer, but the item required is a nail gun.
    /// </summary>
    public bool CanUpgradeLightRanged()
    {
        int foodUpgradeCost = lightRangedFoodCost;
        int scrapUpgradeCost = lightRangedScrapCost;
        if (resources.GetNailGunCount() > 0 &&
            resources.GetFoodCount() >= foodUpgradeCost &&
            resources.GetScrapCount() >= scrapUpgradeCost &&
            inBase)
        {
            return true;
        }
        if (resources.GetFoodCount() < foodUpgradeCost)
        {
            PlaySound("NotEnoughFood");
        }
        else if (resources.GetScrapCount() < scrapUpgradeCost)
        {
            PlaySound("NotEnoughScrap");
        }

        return false;
    }
    #endregion
    #region Upgrade LightRanged
    /// <summary>
    /// Same flow as UpgradeEngineer: it spends a nail gun and ends in the "Punk" prefab.
    /// </summary>
    public void UpgradeLightRanged()
    {
        if (CanUpgradeLightRanged())
        {
            resources.UseFood(lightRangedFoodCost);
            resources.UseScrap(lightRangedScrapCost);
            resources.UseNailGun();

            isUpgrading = true;
            upgradeClassTime = Config.CLASSES.SCAVENGER.LIGHT_RANGED_UPGRADE_TIME;
            maxTime = upgradeClassTime;
            upgradingClass = "Punk";
            NotSelected();
            ClearAction();
            if (attackGrid)
            {
                RemoveAttackGrid();
            }
            if (moveGrid)
            {
                RemoveMovementGrid();
            }
            MoveToTent();
        }
    }
    #endregion
    #region CanUpgradeHeavyRanged
    /// <summary>
    /// Same gate as CanUpgradeEngineer, but the item required is a crossbow.
    /// </summary>
    public bool CanUpgradeHeavyRanged()
    {
        int foodUpgradeCost = heavyRangedFoodCost;
        int scrapUpgradeCost = heavyRangedScrapCost;
        if (resources.GetCrossbowCount() > 0 &&
            resources.GetFoodCount() >= foodUpgradeCost &&
            resources.GetScrapCount() >= scrapUpgradeCost &&
            inBase)
        {
            return true;
        }
        if (resources.GetFoodCount() < foodUpgradeCost)
        {
            PlaySound("NotEnoughFood");
        }
        else if (resources.GetScrapCount() < scrapUpgradeCost)
        {
            PlaySound("NotEnoughScrap");
        }

        return false;
    }
    #endregion
    #region Upgrade HeavyRanged
    /// <summary>
    /// Same flow as UpgradeEngineer: it spends a crossbow and ends in the "HotShot" prefab.
    /// </summary>
    public void UpgradeHeavyRanged()
    {
        if (CanUpgradeHeavyRanged())
        {
            resources.UseFood(heavyRangedFoodCost);
            resources.UseScrap(heavyRangedScrapCost);
            resources.UseCrossbow();

            isUpgrading = true;
            upgradeClassTime = Config.CLASSES.SCAVENGER.HEAVY_RANGED_UPGRADE_TIME;
            maxTime = upgradeClassTime;
            upgradingClass = "HotShot";
            NotSelected();
            ClearAction();
            if (attackGrid)
            {
                RemoveAttackGrid();
            }
            if (moveGrid)
            {
                RemoveMovementGrid();
            }
            MoveToTent();
        }
    }
    #endregion

    /// <summary>
    /// Advances only one display timer per frame. Scavenging wins if both flags are set, and the
    /// next cycle tick overwrites the value anyway.
    /// </summary>
    public override void ClassUpdate()
    {
        if (isScavenging)
        {
            scavengeTimer += Time.deltaTime;
        }
        else if (isUpgrading)
        {
            upgradeTimer += Time.deltaTime;
        }
    }

    public override void ClassFixedUpdate()
    {

    }

    /// <summary>
    /// Frees this unit's tile and building slot, removes its sight and its entry in the unit list,
    /// and broadcasts the stop, death animation and kill. Buffered RPCs are used so peers that
    /// connect later replay them too.
    /// </summary>
    public override void OnUnitDeath()
    {
        // Tiles are found by GameObject name in the form "x y", built from the unit's current
        // location.
        GameObject.Find(this.locationX + " " + this.locationY).GetComponentInChildren<TileInfo>().NullOccupied();
        GameObject.Find(this.locationX + " " + this.locationY).GetComponentInChildren<TileInfo>().OnDeath();

        // Only an active scavenge leaves this unit in the building's occupied list, so only then
        // is it removed.
        if (isScavenging && canScavenge != null)
        {
            canScavenge.GetComponent<Building>().occupied.Remove(gameObject);
        }

        GameObject gen = GameObject.Find("MapGenerator");
        gen.GetComponent<SightClass>().RemoveVisibility(sightRange, locationX, locationY);

        GameObject g = GameObject.Find("MapGenerator");
        g.GetComponent<UnitList>().RemoveMember(gameObject);

        // The local move flag is cleared before the RPC so this peer stops at once.
        isMoving = false;
        networkView.RPC("StopMoving", RPCMode.AllBuffered);
        networkView.RPC("SetAnimation", RPCMode.AllBuffered, "death");

        if (attackGrid)
        {
            RemoveAttackGrid();
        }
        if (moveGrid)
        {
            RemoveMovementGrid();
        }

        transform.FindChild("Aura").renderer.enabled = false;
        networkView.RPC("KillUnit", RPCMode.AllBuffered);
        // Disabling the collider stops further trigger enter and exit calls for the dead unit.
        collider.enabled = false;

        // Visibility is gathered twice, once with no argument and once passing this object, after
        // the unit's own sight has been removed.
        GameObject.Find("MapGenerator").GetComponent<SightClass>().GatherVisibility();
        GameObject.Find("MapGenerator").GetComponent<SightClass>().GatherVisibility(gameObject);        
    }

    /// <summary>
    /// Reads the Building component for both tags, so objects tagged "BigBuilding" must also carry
    /// Building. An unscavenged building becomes the target. A scavenged big building instead
    /// records this unit through AddOccupied.
    /// </summary>
    public override void ClassTriggerEnter(Collider collide)
    {
        if (collide.transform.tag == "Building" || collide.transform.tag == "BigBuilding")
        {
            if (!collide.GetComponent<Building>().scavenged)
            {
                canScavenge = collide.gameObject;
            }

            // A scavenged plain building is ignored, and canScavenge keeps whatever it held
            // before.
            if (collide.transform.tag == "BigBuilding" && collide.GetComponent<BigBuilding>().scavenged)
            {
                collide.GetComponent<BigBuilding>().AddOccupied(gameObject);
            }
            else if (collide.transform.tag == "BigBuilding")
            {
                canScavenge = collide.gameObject;
            }
        }
    }

    /// <summary>
    /// Leaving the target building clears the target and this unit's entry in its occupied list.
    /// </summary>
    public override void ClassTriggerExit(Collider collide)
    {
        // Only the building currently targeted is released, so leaving a different overlapping
        // building leaves the target alone.
        if ((collide.transform.tag == "Building" || collide.transform.tag == "BigBuilding") && canScavenge == collide.gameObject)
        {
            canScavenge.GetComponent<Building>().occupied.Remove(gameObject);
            canScavenge = null;
        }
    }


    /// <summary>
    /// Advances the running jobs by one tick. Stamina is forced to 0 on every tick of either job,
    /// so the unit cannot act until the job ends.
    /// </summary>
    public override void ClassCycleTick()
    {

        if (isScavenging)
        {
            // The loop animation is re-sent on every tick as a buffered RPC, so late peers also
            // see it.
            networkView.RPC("SetAnimation", RPCMode.AllBuffered, "scavengeloop");

            // If another unit finished this building first, the else branch below stops this
            // scavenge with no reward.
            if (!canScavenge.GetComponent<Building>().scavenged)
            {
                stamina = 0;
                // The building owns the countdown. This unit only reads scavengerTimer back after
                // CycleTick has advanced it.
                canScavenge.GetComponent<Building>().CycleTick();
                scavengeTime = canScavenge.GetComponent<Building>().scavengerTimer;
                // Elapsed seconds are ticks done times seconds per tick. For example, with maxTime
                // 5, scavengeTime 3 and 2 seconds per tick, the timer shows 4.
                scavengeTimer = Config.CYCLE.SECONDS_PER_TICK * (maxTime - scavengeTime);
                // The job finishes only when the countdown equals exactly 0.
                if (canScavenge.GetComponent<Building>().scavengerTimer == 0)
                {
                    if (!canScavenge.GetComponent<Building>().scavenged)
                    {
                        // Loot goes to the shared ResourcesScript on "MapGenerator": the
                        // building's food and scrap, plus one item.
                        GameObject.Find("MapGenerator").GetComponent<ResourcesScript>().AddFood(canScavenge.GetComponent<Building>().food);
                        GameObject.Find("MapGenerator").GetComponent<ResourcesScript>().AddScrap(canScavenge.GetComponent<Building>().scrap);

                        // A weaponSpawn building always gives a wrench. Other buildings roll
                        // Random.Range(1, 100), which yields 1 to 99, and give an item only below
                        // 30, which is 29 of 99 values.
                        if (canScavenge.GetComponent<Building>().weaponSpawn)
                        {
                            GameObject.Find("MapGenerator").GetComponent<ResourcesScript>().AddWrench();
                        }
                        else if (Random.Range(1, 100) < 30)
                        {
                            // A second 1 to 99 roll picks the item: 1 to 29 gives a machete, 30 to
                            // 44 a battle axe, 45 to 74 a nail gun, 75 to 89 a crossbow, and 90 to
                            // 99 a wrench.
                            int rand = Random.Range(1, 100);

                            if (rand < 30)
                            {
                                GameObject.Find("MapGenerator").GetComponent<ResourcesScript>().AddMachete();
                            }
                            else if (rand < 45)
                            {
                                GameObject.Find("MapGenerator").GetComponent<ResourcesScript>().AddBattleAxe();
                            }
                            else if (rand < 75)
                            {
                                GameObject.Find("MapGenerator").GetComponent<ResourcesScript>().AddNailGun();
                            }
                            else if (rand < 90)
                            {
                                GameObject.Find("MapGenerator").GetComponent<ResourcesScript>().AddCrossbow();
                            }
                            else
                            {
                                GameObject.Find("MapGenerator").GetComponent<ResourcesScript>().AddWrench();
                            }
                        }

                        // The building is marked scavenged before this unit's flag drops, so later
                        // CanScavenge calls from any unit reject it.
                        canScavenge.GetComponent<Building>().Scavenged();
                        isScavenging = false;
                        SetOtherAnimation("scavengeend");
                        networkView.RPC("NetworkPlaySound", RPCMode.AllBuffered, "ScavenegerScavenge");
                    }
                    // Clearing maxTime makes GetMaxTime report 0 once the job is over.
                    scavengeTimer = 0.0f;
                    maxTime = 0;
                }
            }
            else
            {
                // The building was scavenged by someone else, so the unit just returns to idle.
                isScavenging = false;
                networkView.RPC("SetAnimation", RPCMode.AllBuffered, "idle");
            }
        }

        // The upgrade check is separate from the scavenge check, so both jobs could advance in one
        // tick if both flags were set.
        if (isUpgrading)
        {
            stamina = 0;
            upgradeClassTime--;
            // For example, with a 10-tick upgrade, 4 ticks left and 2 seconds per tick,
            // upgradeTimer becomes 2 × (10 − 4) = 12 seconds.
            upgradeTimer = Config.CYCLE.SECONDS_PER_TICK * (maxTime - upgradeClassTime);


            if (upgradeClassTime == 0)
            {
                maxTime = 0;
                upgradeTimer = 0.0f;
                // The new unit is network-instantiated from the prefab named by upgradingClass, at
                // this unit's position and rotation.
                GameObject unit = (GameObject)Network.Instantiate(Resources.Load(upgradingClass), gameObject.transform.position, gameObject.transform.rotation, 0);
                unit.GetComponent<UnitBaseClass>().SetTeam();
                // Each peer passes its own fixed coordinate pair to Spawn, the same pair
                // MoveToTent passes to GetStack.
                if (Network.peerType == NetworkPeerType.Server)
                {
                    unit.GetComponent<UnitBaseClass>().Spawn(58, 5);
                }
                else
                {
                    unit.GetComponent<UnitBaseClass>().Spawn(12, 67);
                }
                
                // The new unit takes over this unit's grid location and marks that tile occupied.
                unit.GetComponent<UnitBaseClass>().ChangeLocation(this.locationX, this.locationY);
                unit.GetComponent<UnitBaseClass>().SetOccupied(this.locationX, this.locationY);
                // The tag follows the peer, not this unit's own tag: the server's units get
                // "PlayerOne" and the client's get "PlayerTwo".
                if (Network.peerType == NetworkPeerType.Server)
                {
                    unit.tag = "PlayerOne";
                }
                else
                {
                    unit.tag = "PlayerTwo";
                }
                unit.GetComponent<UnitBaseClass>().RemoveMovementGrid();
                unit.GetComponent<UnitBaseClass>().UpgradeComplete(locationX, locationY);
                upgradingClass = string.Empty;
                isUpgrading = false;

                // The unit list swaps in the new unit while this object still exists, before
                // Network.Destroy removes it on all peers.
                GameObject g = GameObject.Find("MapGenerator");
                g.GetComponent<UnitList>().ReplaceMember(gameObject, unit);

                Network.Destroy(gameObject);
            }
        }
    }
    #region Get Upgrade/Scavenge
    public bool GetUpgrading()
    {
        return isUpgrading;
    }

    public bool GetScavenging()
    {
        return isScavenging;
    }

    /// <summary>
    /// Converts maxTime from ticks to whole seconds, truncating. For example, 5 ticks at 2.5
    /// seconds per tick returns 12.
    /// </summary>
    public int GetMaxTime()
    {
        return (int)(maxTime * Config.CYCLE.SECONDS_PER_TICK);
    }

    public float GetUpgradeTime()
    {
        return upgradeTimer;
    }

    public float GetScavengeTime()
    {
        return scavengeTimer;
    }
    #endregion

    /// <summary>
    /// Flood-fills outward from the unit's tile over free hex neighbours, up to 12 rings. Each
    /// reached tile gets its movement flag set and a previousTile back-link to the tile it was
    /// reached from. The method then calls GetStack with this peer's fixed coordinates and
    /// broadcasts that the unit is moving.
    /// </summary>
    private void MoveToTent()
    {
        moveScript = GameObject.Find("MapGenerator").GetComponent<MapGeneration>();

        // The grid is indexed [x, y] by the w and h values stored in each tile's TileInfo child.
        GameObject[,] hexGrid = moveScript.hexGridV2;
        int moveCount = 12;
        System.Collections.Generic.List<GameObject> tiles = new System.Collections.Generic.List<GameObject>();
        // The unit's own tile is the search start at index 0. The neighbour checks compare against
        // tiles[0] so the start is never added back.
        tiles.Add(hexGrid[locationX, locationY]);

        int tileAmount = 1;
        int tileCount = 0;
        int tempCount = 0;
        int newTiles = 0;
        int lastNewTiles = 0;
        int extraX = 0;
        int extraY = 0;
        int curH = 0;
        int curW = 0;

        if (moveCount > 0)
        {
            // tileAmount is refreshed from tiles.Count after each tile, so the loop keeps going
            // over tiles added during the search. This is a breadth-first queue kept in a growing
            // list.
            for (int i = 0; i < tileAmount; i++)
            {
                // curH takes TileInfo.w and curW takes TileInfo.h. The six blocks below then test
                // (curH, curW) shifted by (+1,0), (+1,−1), (0,−1), (−1,0), (−1,+1) and (0,+1).
                curH = tiles[i].transform.GetChild(0).GetComponent<TileInfo>().w;
                curW = tiles[i].transform.GetChild(0).GetComponent<TileInfo>().h;
                extraX = curH + 1;
                extraY = curW;
                // X must be below GetLength. Y may go up to GetWidth plus half of GetLength, which
                // is the range the grid's second index allows. Both must be non-negative.
                if (extraX < moveScript.GetLength() && extraY < moveScript.GetWidth() + moveScript.GetLength() / 2 && extraX >= 0 && extraY >= 0)
                {
                    if (hexGrid[extraX, extraY] != null)
                    {
                        // A neighbour is taken only if its grid cell is not null, it is not the
                        // start tile, it has no occupant and its movement flag is not yet set. The
                        // flag keeps a tile from being added twice.
                        if (tiles[0] != hexGrid[extraX, extraY])
                        {
                            Transform tempTrans = hexGrid[extraX, extraY].transform.GetChild(0);

                            if (tempTrans.GetComponent<TileInfo>().GetOccupied() == null && !tempTrans.GetComponent<TileInfo>().movement)
                            {
                                tempTrans.GetComponent<TileInfo>().movement = true;
                                tempTrans.GetComponent<TileInfo>().previousTile = tiles[i].transform.GetChild(0).gameObject;
                                tiles.Add(hexGrid[extraX, extraY]);
                                newTiles++;
                            }
                        }
                    }
                }

                // The second neighbour, (curH + 1, curW − 1), is checked the same way as the
                // first.
                extraX = curH + 1;
                extraY = curW - 1;
                if (extraX < moveScript.GetLength() && extraY < moveScript.GetWidth() + moveScript.GetLength() / 2 && extraX >= 0 && extraY >= 0)
                {
                    if (hexGrid[extraX, extraY] != null)
                    {
                        if (tiles[0] != hexGrid[extraX, extraY])
                        {
                            Transform tempTrans = hexGrid[extraX, extraY].transform.GetChild(0);

                            if (tempTrans.GetComponent<TileInfo>().GetOccupied() == null && !tempTrans.GetComponent<TileInfo>().movement)
                            {
                                tempTrans.GetComponent<TileInfo>().movement = true;
                                tempTrans.GetComponent<TileInfo>().previousTile = tiles[i].transform.GetChild(0).gameObject;
                                tiles.Add(hexGrid[extraX, extraY]);
                                newTiles++;
                            }
                        }
                    }
                }

                // The third neighbour, (curH, curW − 1).
                extraX = curH;
                extraY = curW - 1;
                if (extraX < moveScript.GetLength() && extraY < moveScript.GetWidth() + moveScript.GetLength() / 2 && extraX >= 0 && extraY >= 0)
                {
                    if (hexGrid[extraX, extraY] != null)
                    {
                        if (tiles[0] != hexGrid[extraX, extraY])
                        {
                            Transform tempTrans = hexGrid[extraX, extraY].transform.GetChild(0);

                            if (tempTrans.GetComponent<TileInfo>().GetOccupied() == null && !tempTrans.GetComponent<TileInfo>().movement)
                            {
                                tempTrans.GetComponent<TileInfo>().movement = true;
                                tempTrans.GetComponent<TileInfo>().previousTile = tiles[i].transform.GetChild(0).gameObject;
                                tiles.Add(hexGrid[extraX, extraY]);
                                newTiles++;
                            }
                        }
                    }
                }

                // The fourth neighbour, (curH − 1, curW).
                extraX = curH - 1;
                extraY = curW;
                if (extraX < moveScript.GetLength() && extraY < moveScript.GetWidth() + moveScript.GetLength() / 2 && extraX >= 0 && extraY >= 0)
                {
                    if (hexGrid[extraX, extraY] != null)
                    {
                        if (tiles[0] != hexGrid[extraX, extraY])
                        {
                            Transform tempTrans = hexGrid[extraX, extraY].transform.GetChild(0);

                            if (tempTrans.GetComponent<TileInfo>().GetOccupied() == null && !tempTrans.GetComponent<TileInfo>().movement)
                            {
                                tempTrans.GetComponent<TileInfo>().movement = true;
                                tempTrans.GetComponent<TileInfo>().previousTile = tiles[i].transform.GetChild(0).gameObject;
                                tiles.Add(hexGrid[extraX, extraY]);
                                newTiles++;
                            }
                        }
                    }
                }

                // The fifth neighbour, (curH − 1, curW + 1).
                extraX = curH - 1;
                extraY = curW + 1;
                if (extraX < moveScript.GetLength() && extraY < moveScript.GetWidth() + moveScript.GetLength() / 2 && extraX >= 0 && extraY >= 0)
                {
                    if (hexGrid[extraX, extraY] != null)
                    {
                        if (tiles[0] != hexGrid[extraX, extraY])
                        {
                            Transform tempTrans = hexGrid[extraX, extraY].transform.GetChild(0);

                            if (tempTrans.GetComponent<TileInfo>().GetOccupied() == null && !tempTrans.GetComponent<TileInfo>().movement)
                            {
                                tempTrans.GetComponent<TileInfo>().movement = true;
                                tempTrans.GetComponent<TileInfo>().previousTile = tiles[i].transform.GetChild(0).gameObject;
                                tiles.Add(hexGrid[extraX, extraY]);
                                newTiles++;
                            }
                        }
                    }
                }

                // The sixth neighbour, (curH, curW + 1).
                extraX = curH;
                extraY = curW + 1;
                if (extraX < moveScript.GetLength() && extraY < moveScript.GetWidth() + moveScript.GetLength() / 2 && extraX >= 0 && extraY >= 0)
                {
                    if (hexGrid[extraX, extraY] != null)
                    {
                        if (tiles[0] != hexGrid[extraX, extraY])
                        {
                            Transform tempTrans = hexGrid[extraX, extraY].transform.GetChild(0);

                            if (tempTrans.GetComponent<TileInfo>().GetOccupied() == null && !tempTrans.GetComponent<TileInfo>().movement)
                            {
                                tempTrans.GetComponent<TileInfo>().movement = true;
                                tempTrans.GetComponent<TileInfo>().previousTile = tiles[i].transform.GetChild(0).gameObject;
                                tiles.Add(hexGrid[extraX, extraY]);
                                newTiles++;
                            }
                        }
                    }
                }

                // tempCount counts down the tiles left in the current ring. When it is 0,
                // tileCount moves to the next ring and the new count becomes the tiles added since
                // the last boundary. From the start tile with six free neighbours: tileCount
                // becomes 1 and tempCount becomes 6, then drops to 5 below.
                if (tempCount == 0)
                {
                    tileCount++;
                    tempCount = newTiles - lastNewTiles;
                    lastNewTiles = newTiles;
                }
                // The search stops once tileCount reaches moveCount. If no free tiles remain, it
                // stops earlier when i catches up with tiles.Count.
                if (tileCount >= moveCount)
                {
                    break;
                }
                tileAmount = tiles.Count;
                tempCount--;
            }
            // Only the local list is cleared; the movement flags and previousTile links stay on
            // the tiles.
            tiles.Clear();
        }

        if (Network.peerType == NetworkPeerType.Server)
        {
            GetStack(58,5);
        }
        else
        {
            GetStack(12,67);
        }

        // The move flag is set locally, and the other peers are told through a buffered RPC.
        isMoving = true;
        networkView.RPC("SetMoving", RPCMode.OthersBuffered);
    }
}
