/*
 * Sets up a heavy ranged unit by copying its stamina, health, attack, sight, movement and
 * regeneration values from the HEAVY_RANGE config section. All other behaviour comes from the
 * shared unit base class.
 */
using UnityEngine;

public class HeavyRangerClass : UnitBaseClass {

	public override void ClassStart () {
		stamina = Config.CLASSES.HEAVY_RANGE.STAMINA;
		staminaTotal = Config.CLASSES.HEAVY_RANGE.STAMINA_TOTAL;
		health = Config.CLASSES.HEAVY_RANGE.HEALTH;
		healthTotal = Config.CLASSES.HEAVY_RANGE.HEALTH_TOTAL;
		attack = Config.CLASSES.HEAVY_RANGE.ATTACK;
		attackRangeMin = Config.CLASSES.HEAVY_RANGE.ATTACK_RANGE_MIN;
		attackRange = Config.CLASSES.HEAVY_RANGE.ATTACK_RANGE;
		attackCost = Config.CLASSES.HEAVY_RANGE.ATTACK_COST;
		attackPercentage = Config.CLASSES.HEAVY_RANGE.ATTACK_PERCENTAGE;
		sightRange = Config.CLASSES.HEAVY_RANGE.SIGHT_RANGE;
		movementCost = Config.CLASSES.HEAVY_RANGE.MOVEMENT_COST;
		regenStamina = Config.CLASSES.HEAVY_RANGE.REGEN_STAMINA;

		selected = false;
	}
}
