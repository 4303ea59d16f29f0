/*
 * Keeps the counts of food, scrap and five weapon types, starting from Config values in Start. Add
 * methods raise a count. Use methods lower a count only when the stock covers the request and
 * report whether they did. Get methods return the current count.
 */
using UnityEngine;

public class ResourcesScript : MonoBehaviour {
	
	private int foodCount;
	private int scrapCount;
	private int macheteCount;
	private int nailGunCount;
	private int battleAxeCount;
	private int wrenchCount;
	private int crossbowCount;
	
	// Use this for initialization
	void Start () {
		// Any amounts added by other scripts before this Start runs are overwritten by these
		// Config values.
		foodCount = Config.RESOURCES.RESOURCES_FOOD_COUNT;
		scrapCount = Config.RESOURCES.RESOURCES_SCRAP_COUNT;
		macheteCount = Config.RESOURCES.RESOURCES_MACHETE_COUNT;
		nailGunCount = Config.RESOURCES.RESOURCES_NAILGUN_COUNT;
		battleAxeCount = Config.RESOURCES.RESOURCES_BATTLEAXE_COUNT;
		wrenchCount = Config.RESOURCES.RESOURCES_WRENCH_COUNT;
		crossbowCount = Config.RESOURCES.RESOURCES_CROSSBOW_COUNT;
	}

	/// <summary>
	/// There is no upper bound or sign check here, so a negative amount lowers the count.
	/// </summary>
	public void AddFood(int food)
	{
		foodCount += food;
	}
	
	public void AddScrap(int scrap)
	{
		scrapCount += scrap;
	}
	
	public void AddMachete()
	{
		macheteCount ++;
	}
	
	public void AddNailGun()
	{
		nailGunCount ++;
	}
	
	public void AddBattleAxe()
	{
		battleAxeCount ++;
	}
	
	public void AddWrench()
	{
		wrenchCount ++;
	}
	
	public void AddCrossbow()
	{
		crossbowCount ++;
	}
	
	/// <summary>
	/// Deducts only if enough food remains. With 5 stored, UseFood(7) returns false and leaves 5,
	/// while UseFood(5) returns true and leaves 0.
	/// </summary>
	public bool UseFood(int food)
	{
		if(foodCount >= food)
		{
			foodCount -= food;
			return true;
		}
		return false;
	}
	
	public bool UseScrap(int scrap)
	{
		if(scrapCount >= scrap)
		{
			scrapCount -= scrap;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Weapons are used one at a time, and each Use method decrements only from a positive count.
	/// </summary>
	public bool UseMachete()
	{
		if(macheteCount > 0)
		{
			macheteCount --;
			return true;
		}
		return false;
	}
	
	public bool UseNailGun()
	{
		if(nailGunCount > 0)
		{
			nailGunCount --;
			return true;
		}
		return false;
	}
	
	public bool UseBattleAxe()
	{
		if(battleAxeCount > 0)
		{
			battleAxeCount --;
			return true;
		}
		return false;
	}
	
	public bool UseWrench()
	{
		if(wrenchCount > 0)
		{
			wrenchCount --;
			return true;
		}
		return false;
	}
	
	public bool UseCrossbow()
	{
		if(crossbowCount > 0)
		{
			crossbowCount --;
			return true;
		}
		return false;
	}

	public int GetFoodCount()
	{
		return foodCount;
	}
	
	public int GetScrapCount()
	{
		return scrapCount;
	}
	
	public int GetMacheteCount()
	{
		return macheteCount;
	}
	
	public int GetNailGunCount()
	{
		return nailGunCount;
	}
	
	public int GetBattleAxeCount()
	{
		return battleAxeCount;
	}
	
	public int GetWrenchCount()
	{
		return wrenchCount;
	}
	
	public int GetCrossbowCount()
	{
		return crossbowCount;
	}
}
