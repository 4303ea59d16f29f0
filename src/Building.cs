/*
 * A base building holding a random food and scrap stock and a scavenging countdown. Start caches
 * the WinningConditions on MapGenerator, then calls the overridable InitStart. StartTimer arms the
 * countdown for the first occupant, and CycleTick lowers it by one per call while scavenging.
 */
using UnityEngine;
using System.Collections.Generic;

public class Building : MonoBehaviour {
	private WinningConditions gameOver;
	public bool scavenged;
	public int food;
	public int scrap;
	public bool weaponSpawn;
	public bool isScavenging;
	public int scavengerTimer = 0;
	public List<GameObject> occupied = new List<GameObject>(); 
	public int neededTime = Config.SMALL_BUILDING.SMALL_BUILDING_REQUIRED_TIME;
	
	/// <summary>
	/// Buffered to all peers, so clients that connect later also mark the building scavenged.
	/// </summary>
	public virtual void Scavenged(){
		networkView.RPC("NetworkScavenged", RPCMode.AllBuffered);
	}
	
	[RPC]
	public virtual void NetworkScavenged(){
		scavenged = true;
		collider.enabled = true;
		transform.FindChild("UIRing").renderer.enabled = false;	
	}
	
	// Use this for initialization
	void Start () {
		gameOver = GameObject.Find("MapGenerator").GetComponent<WinningConditions>();
		InitStart();
	}
	
	public virtual void InitStart(){
		food = Random.Range (Config.SMALL_BUILDING.SMALL_BUILDING_MIN_FOOD,Config.SMALL_BUILDING.SMALL_BUILDING_MAX_FOOD);
		scrap = Random.Range(Config.SMALL_BUILDING.SMALL_BUILDING_MIN_SCRAP,Config.SMALL_BUILDING.SMALL_BUILDING_MAX_SCRAP);
	}
	
	void FixedUpdate () {
	}
	void OnTriggerEnter(){
	}
	void OnTrigerExit(){
	}
	public void StartTimer(GameObject tempOccupied){
		// Only the first occupant resets the timer to neededTime; later ones join the list without
		// restarting it.
		if(occupied.Count == 0){
			scavengerTimer = neededTime;
			occupied.Add (tempOccupied);
			isScavenging = true;	
		}else{
			occupied.Add (tempOccupied);
		}
	}
	
	public void CycleTick(){
		if(isScavenging){
			scavengerTimer--;
		}
	}
	
	void OnMouseOver(){
	}
	
	void OnMouseExit(){
		
	}
}
