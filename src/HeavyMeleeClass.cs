/*
 * Sets up a heavy melee unit by copying its stamina, health, attack, sight, movement and
 * regeneration values from the heavy melee config section. All other behaviour comes from the
 * shared unit base class.
 */
using UnityEngine;

public class HeavyMeleeClass : UnitBaseClass {

	public override void ClassStart () {
		stamina = Config.CLASSES.HEAVY_MELEE.STAMINA;
		staminaTotal = Config.CLASSES.HEAVY_MELEE.STAMINA_TOTAL;
		health = Config.CLASSES.HEAVY_MELEE.HEALTH;
		healthTotal = Config.CLASSES.HEAVY_MELEE.HEALTH_TOTAL;
		attack = Config.CLASSES.HEAVY_MELEE.ATTACK;
		attackRangeMin = Config.CLASSES.HEAVY_MELEE.ATTACK_RANGE_MIN;
		attackRange = Config.CLASSES.HEAVY_MELEE.ATTACK_RANGE;
		attackCost = Config.CLASSES.HEAVY_MELEE.ATTACK_COST;
		attackPercentage = Config.CLASSES.HEAVY_MELEE.ATTACK_PERCENTAGE;
		sightRange = Config.CLASSES.HEAVY_MELEE.SIGHT_RANGE;
		movementCost = Config.CLASSES.HEAVY_MELEE.MOVEMENT_COST;
		regenStamina = Config.CLASSES.HEAVY_MELEE.REGEN_STAMINA;

		selected = false;
	}
}
