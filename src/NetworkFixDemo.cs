/*
 * Runs the same host-or-connect setup and readiness handshake as NetworkFix, with up to ten
 * connections, a different start layout and no team colouring. Start reads the IPPort settings and
 * either hosts or connects. startSpawn is set when a client joins the server or when the client's
 * connection succeeds. FixedUpdate spawns three Scavenger units per peer only after the map is
 * finished and both ready RPCs have arrived. A disconnection ends the game once through
 * WinningConditions.
 */
using UnityEngine;


public class NetworkFixDemo : MonoBehaviour {

	private bool 			startClient;
	private bool			startServer;
	private bool 			finishedSetup;
	private bool 			instructions;
	private bool 			credits;
	private bool 			startSpawn;
	private bool			serverStartSpawn;
	private bool			clientStartSpawn;
	
	private bool			isServer;
	
	public  string		IP = Config.NETWORK.IP;
	public	string		portString = Config.NETWORK.PORT_STRING;
	public  int	 		port = Config.NETWORK.PORT;

	// Use this for initialization
	void Start () {
		// IPPort must exist in the scene; every value is read from it before it is destroyed at
		// the end of Start.
		GameObject ip = GameObject.Find("IPPort");
		
		IP = ip.transform.GetComponent<IPPort>().GetIp();
		port = int.Parse(ip.transform.GetComponent<IPPort>().GetPort());
		isServer = ip.transform.GetComponent<IPPort>().GetServer();
		
		if(isServer)
		{
			Network.incomingPassword = ip.transform.GetComponent<IPPort>().GetPassword();
			// Hosts up to ten connections with NAT punchthrough enabled and the IPPort password
			// required.
			Network.InitializeServer(10, port, true);
		}
		else
		{
			Network.Connect(IP, port, ip.transform.GetComponent<IPPort>().GetPassword());
		}
		
		Destroy (ip);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI()
	{
	}
	
	/// <summary>
	/// On the server, a joining client triggers map generation and starts the spawn handshake.
	/// </summary>
	void OnPlayerConnected(NetworkPlayer player)
	{
		GameObject.Find("MapGenerator").GetComponent<MapGeneration>().SpawnMap();
		startSpawn = true;
		
	}
	
	
	[RPC]
	void ServerSpawnCompleted()
	{
		serverStartSpawn = true;
	}
	
	[RPC]
	void ClientSpawnCompleted()
	{
		clientStartSpawn = true;
	}	
	
	/// <summary>
	/// While it waits, each finished peer resends its ready RPC on every fixed step. AllBuffered
	/// delivers each RPC to both peers, including the sender, so both flags end up set on each peer
	/// and the spawn branch runs once.
	/// </summary>
	void FixedUpdate()
	{
		if(startSpawn && GameObject.Find("MapGenerator").GetComponent<MapGeneration>().IsFinished() && serverStartSpawn && clientStartSpawn)
		{
			try{
			int x = 1; 
			int y = GameObject.Find("MapGenerator").GetComponent<MapGeneration>().GetLength()/2;
			y= 40;
			// Here the client takes the far column: with a map length of 20 the client spawns at
			// (16,5), (17,5) and (18,5), and the server at (1,40), (2,40) and (3,40).
			if(Network.peerType == NetworkPeerType.Client)
			{
				x = GameObject.Find("MapGenerator").GetComponent<MapGeneration>().GetLength() -4;
				y = 5;
			}
			GameObject player = (GameObject)Network.Instantiate(Resources.Load("Scavenger"), 
																new Vector3(0,0,0), 
																Quaternion.identity, 
																0);
			player.GetComponent<UnitBaseClass>().SetTeam();
			player.GetComponent<UnitBaseClass>().Spawn(x, y);
			// Each unit is added to this object's UnitList after its team and tile are set.
			GetComponent<UnitList>().AddMember(player);
			
			player = (GameObject)Network.Instantiate(Resources.Load("Scavenger"), 
																new Vector3(0,0,0), 
																Quaternion.identity, 
																0);
			player.GetComponent<UnitBaseClass>().SetTeam();
			player.GetComponent<UnitBaseClass>().Spawn(x + 1, y);
			GetComponent<UnitList>().AddMember(player);
			
			player = (GameObject)Network.Instantiate(Resources.Load("Scavenger"), 
																new Vector3(0,0,0), 
																Quaternion.identity, 
																0);
			player.GetComponent<UnitBaseClass>().SetTeam();
			player.GetComponent<UnitBaseClass>().Spawn(x + 2, y);
			GetComponent<UnitList>().AddMember(player);
			SurvivorSetPosition();
			// Reached only when nothing above threw; otherwise the catch clears it and passes the
			// error on, so the spawn does not run again.
			startSpawn = false;
			GameObject.Find("MapGenerator").GetComponent<SightClass>().GatherVisibility();
			Destroy (GameObject.Find("LoadingScreen"));
			}
			catch
			{
				startSpawn = false;
				throw;
			}
		}
		else if (startSpawn && GameObject.Find("MapGenerator").GetComponent<MapGeneration>().IsFinished())
		{
			if(Network.peerType == NetworkPeerType.Server)
			{
				networkView.RPC("ServerSpawnCompleted", RPCMode.AllBuffered);
			}
			else
			{
				networkView.RPC("ClientSpawnCompleted", RPCMode.AllBuffered);
			}
		}
	}
	
	/// <summary>
	/// Tiles are named "X Y", so a survivor at (3, 7) marks the TileInfo under the object "3 7";
	/// survivors without such a tile are skipped.
	/// </summary>
	void SurvivorSetPosition()
	{
		GameObject[] survivors;
		survivors = GameObject.FindGameObjectsWithTag("Survivor");
		if(survivors != null)
		{
		foreach (GameObject survivor in survivors)
		{
			GameObject setTile = null;
			setTile = GameObject.Find(survivor.GetComponent<SurvivorScript>().locationX +" "+ survivor.GetComponent<SurvivorScript>().locationY);
			if(setTile != null)
			{setTile.GetComponentInChildren<TileInfo>().SetOccupied(survivor);}
		}
		}
	}
	
	void OnConnectedToServer() 
	{ 
		startSpawn = true;
		
	}
	
	/// <summary>
	/// Clears the departed player's buffered RPCs and networked objects, then ends the game unless
	/// it is already over.
	/// </summary>
	void OnPlayerDisconnected(NetworkPlayer networkPlayer)
	{
		Network.RemoveRPCs(networkPlayer);
		Network.DestroyPlayerObjects(networkPlayer);
		if(!GameObject.Find("MapGenerator").GetComponent<WinningConditions>().gameOver)
		{
		GameObject.Find("MapGenerator").GetComponent<WinningConditions>().GameOver(true);
		}
	}
	
	/// <summary>
	/// Losing the server ends the game under the same guard, so GameOver runs once.
	/// </summary>
	void OnDisconnectedFromServer()
	{
		if(!GameObject.Find("MapGenerator").GetComponent<WinningConditions>().gameOver)
		{
		GameObject.Find("MapGenerator").GetComponent<WinningConditions>().GameOver(true);
		}
	}
}
