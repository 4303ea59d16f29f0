using UnityEngine;

/// <summary>
/// Light ranged unit. Its range is from 2 to 6, and it has the lowest health of these units.
/// </summary>
public class LightRangerClass : UnitBaseClass {

	public override void ClassStart () {
		stamina = 0;
		staminaTotal = 10;
		health = 8;
		healthTotal = 8;
		attack = 2;
		attackRangeMin = 2;
		attackRange = 6;
		attackCost = 4;
		attackPercentage = 80;
		sightRange = 12;
		movementCost = 2;
		regenStamina = 1;

		selected = false;
	}
}
