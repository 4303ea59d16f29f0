using UnityEngine;

/// <summary>
/// Heavy ranged unit. It cannot hit targets closer than 2 and regenerates only 1 stamina per cycle.
/// </summary>
public class HeavyRangerClass : UnitBaseClass {

	public override void ClassStart () {
		stamina = 0;
		staminaTotal = 12;
		health = 12;
		healthTotal = 12;
		attack = 5;
		attackRangeMin = 2;
		attackRange = 8;
		attackCost = 7;
		attackPercentage = 80;
		sightRange = 12;
		movementCost = 3;
		regenStamina = 1;

		selected = false;
	}
}
