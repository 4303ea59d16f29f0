/*
 * Sets up a light ranged unit by copying its stamina, health, attack, sight, movement and
 * regeneration values from the LIGHT_RANGE config section. All other behaviour comes from the
 * shared unit base class.
 */
using UnityEngine;

public class LightRangerClass : UnitBaseClass {

	public override void ClassStart () {
		stamina = Config.CLASSES.LIGHT_RANGE.STAMINA;
		staminaTotal = Config.CLASSES.LIGHT_RANGE.STAMINA_TOTAL;
		health = Config.CLASSES.LIGHT_RANGE.HEALTH;
		healthTotal = Config.CLASSES.LIGHT_RANGE.HEALTH_TOTAL;
		attack = Config.CLASSES.LIGHT_RANGE.ATTACK;
		attackRangeMin = Config.CLASSES.LIGHT_RANGE.ATTACK_RANGE_MIN;
		attackRange = Config.CLASSES.LIGHT_RANGE.ATTACK_RANGE;
		attackCost = Config.CLASSES.LIGHT_RANGE.ATTACK_COST;
		attackPercentage = Config.CLASSES.LIGHT_RANGE.ATTACK_PERCENTAGE;
		sightRange = Config.CLASSES.LIGHT_RANGE.SIGHT_RANGE;
		movementCost = Config.CLASSES.LIGHT_RANGE.MOVEMENT_COST;
		regenStamina = Config.CLASSES.LIGHT_RANGE.REGEN_STAMINA;

		selected = false;
	}
}
