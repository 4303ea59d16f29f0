/*
 * A large scavengeable building that, once scavenged, pays a fixed food and scrap bonus while the
 * local player's units hold it uncontested. InitStart replaces the base stock and timer with
 * scrap-yard or generic values. FixedUpdate recounts nearby friendly and hostile units each
 * physics step, and CycleTickBonus reads those counts to decide the payout.
 */
using UnityEngine;

public class BigBuilding : Building {

	private int allyInBuilding = 0;
	private int enemyInBuilding = 0;
	public int constFood = Config.BIG_BUILDING.BIG_BUILDING_CONST_FOOD;
	public int constScrap = Config.BIG_BUILDING.BIG_BUILDING_CONST_SCRAP;
	
	public override void Scavenged(){
		networkView.RPC ("NetworkScavenged", RPCMode.AllBuffered);
	}
	
	[RPC]
	public override void NetworkScavenged(){
		scavenged = true;
	}
	
	public override void InitStart(){
		// Integer Random.Range excludes its upper bound, so a scrap yard starts with 0 food and
		// 500 to 1199 scrap.
		if(name == "ScrapYard"){
			constFood = 0;
			constScrap = 25;
			food = Random.Range (0,1);
			scrap = Random.Range(500,1200);
		}else{
			constFood = Config.BIG_BUILDING.BIG_BUILDING_CONST_FOOD;
			constScrap = 10;
			food = Random.Range(5, 12);
			scrap = Random.Range (100,300);
		}
		neededTime = Config.BIG_BUILDING.BIG_BUILDING_REQUIRED_TIME;
	}
	
	public void AddOccupied(GameObject temp){
		occupied.Add(temp);
	}
	
	void FixedUpdate () {
		allyInBuilding = 0;
		enemyInBuilding = 0;
		GameObject[] p1Units;
		GameObject[] p2Units;
		// The server's own units carry the PlayerOne tag and a client's carry PlayerTwo, so allies
		// and enemies swap by peer type.
		if(Network.peerType == NetworkPeerType.Server){
			p1Units = GameObject.FindGameObjectsWithTag ("PlayerOne");
			p2Units = GameObject.FindGameObjectsWithTag ("PlayerTwo");
		}else{
			p1Units = GameObject.FindGameObjectsWithTag ("PlayerTwo");
			p2Units = GameObject.FindGameObjectsWithTag ("PlayerOne");
		}
		if(p1Units.Length > 0){
			foreach(GameObject unit in p1Units){
				// A unit counts as inside when it is within 10 world units of the building's
				// pivot.
				if(Mathf.Abs (Vector3.Distance (unit.transform.position,transform.position)) < 10){
					allyInBuilding++;
				}
			}
		}
		if(p2Units.Length > 0){
			foreach(GameObject unit in p2Units){
				if(Mathf.Abs (Vector3.Distance (unit.transform.position,transform.position)) < 10){
					enemyInBuilding++;
				}
			}
		}
	}
	
	public void CycleTickBonus(){
		if(scavenged && allyInBuilding > 0 && enemyInBuilding == 0){
			GameObject tempObj = GameObject.Find ("MapGenerator");
			tempObj.GetComponent<ResourcesScript>().AddFood(constFood);
			tempObj.GetComponent<ResourcesScript>().AddScrap(constScrap);
		}
	}
}
