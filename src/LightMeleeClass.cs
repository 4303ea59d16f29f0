/*
 * Sets up a light melee unit by copying its stamina, health, attack, sight, movement and
 * regeneration values from the light melee config section. All other behaviour comes from the
 * shared unit base class.
 */
using UnityEngine;

public class LightMeleeClass : UnitBaseClass {

	public override void ClassStart () {
		stamina = Config.CLASSES.LIGHT_MELEE.STAMINA;
		staminaTotal = Config.CLASSES.LIGHT_MELEE.STAMINA_TOTAL;
		health = Config.CLASSES.LIGHT_MELEE.HEALTH;
		healthTotal = Config.CLASSES.LIGHT_MELEE.HEALTH_TOTAL;
		attack = Config.CLASSES.LIGHT_MELEE.ATTACK;
		attackRangeMin = Config.CLASSES.LIGHT_MELEE.ATTACK_RANGE_MIN;
		attackRange = Config.CLASSES.LIGHT_MELEE.ATTACK_RANGE;
		attackCost = Config.CLASSES.LIGHT_MELEE.ATTACK_COST;
		attackPercentage = Config.CLASSES.LIGHT_MELEE.ATTACK_PERCENTAGE;
		sightRange = Config.CLASSES.LIGHT_MELEE.SIGHT_RANGE;
		movementCost = Config.CLASSES.LIGHT_MELEE.MOVEMENT_COST;
		regenStamina = Config.CLASSES.LIGHT_MELEE.REGEN_STAMINA;

		selected = false;
	}
}
