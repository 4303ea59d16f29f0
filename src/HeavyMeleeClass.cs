using UnityEngine;

/// <summary>
/// Heavy melee unit: the most health and the hardest hit, but attacking and moving cost the most
/// stamina.
/// </summary>
public class HeavyMeleeClass : UnitBaseClass {

	public override void ClassStart () {
		stamina = 0;
		staminaTotal = 12;
		health = 20;
		healthTotal = 20;
		attack = 6;
		attackRangeMin = 0;
		attackRange = 2;
		attackCost = 9;
		attackPercentage = 90;
		sightRange = 12;
		movementCost = 4;
		regenStamina = 2;

		selected = false;
	}
}
