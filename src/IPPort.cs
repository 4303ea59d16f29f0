/*
 * Carries the menu's connection and match settings into the next scene. Menu fills it through the
 * setters and keeps the object alive across the scene load, and the getters read the values back.
 */
using UnityEngine;

public class IPPort : MonoBehaviour {
	private string ipAddress;
	private string port;
	private bool server;
	private int numStartingUnits;
	private string resourcesAmount;
	private string password;
	// Use this for initialization
	void Start () {
		server = false;
		ipAddress = string.Empty;
		port = string.Empty;
		password = string.Empty;
		// Time scale is global, so this restores normal speed for every object.
		Time.timeScale = 1f;
	}
	public void SetIp(string temp){
		ipAddress = temp;
	}
	public string GetIp(){
		return ipAddress;
	}
	public void SetPort(string temp){
		port = temp;
	}
	public string GetPort(){
		return port;
	}
	public void SetServer(bool temp){
		server = temp;
	}
	public bool GetServer(){
		return server;
	}
	public void SetStartingUnits(int temp){
		numStartingUnits = temp;
	}
	public int GetStartingUnits(){
		return numStartingUnits;
	}
	public void SetResources(string temp){
		resourcesAmount = temp;
	}
	public string GetResources(){
		return resourcesAmount;
	}
	public void SetPassword(string temp){
		password = temp;
	}
	public string GetPassword(){
		return password;
	}
}
