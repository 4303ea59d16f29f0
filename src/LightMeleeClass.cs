using UnityEngine;

/// <summary>
/// Light melee unit: a smaller stamina pool, with cheap moves and attacks.
/// </summary>
public class LightMeleeClass : UnitBaseClass {

	public override void ClassStart () {
		stamina = 0;
		staminaTotal = 10;
		health = 12;
		healthTotal = 12;
		attack = 3;
		attackRangeMin = 0;
		attackRange = 1;
		attackCost = 4;
		attackPercentage = 90;
		sightRange = 12;
		movementCost = 2;
		regenStamina = 2;

		selected = false;
	}
}
