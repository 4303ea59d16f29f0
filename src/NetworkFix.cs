/*
 * Sets up a two-peer Unity networking session and spawns each peer's starting units once both
 * sides are ready. Start reads the connection settings from the IPPort object, then either hosts
 * or connects. Connecting sets startSpawn on both peers: on the server through OnPlayerConnected,
 * on the client through OnConnectedToServer. FixedUpdate then waits for the map to finish and for
 * both ServerSpawnCompleted and ClientSpawnCompleted to arrive. After that it spawns three units,
 * registers survivors on their tiles, gathers visibility and removes the loading screen. A
 * disconnection on either side ends the game through WinningConditions.
 */
using UnityEngine;


public class NetworkFix : MonoBehaviour {

	private bool 			startClient;
	private bool			startServer;
	private bool 			finishedSetup;
	private bool 			instructions;
	private bool 			credits;
	private bool 			startSpawn;
	private bool			serverStartSpawn;
	private bool			clientStartSpawn;
	
	private bool			isServer;
	
	/// <summary>
	/// These are defaults from Config; Start replaces IP and port with the values held by IPPort.
	/// </summary>
	public  string		IP = Config.NETWORK.IP;
	public	string		portString = Config.NETWORK.PORT_STRING;
	public  int	 		port = Config.NETWORK.PORT;

	// Use this for initialization
	void Start () {
		// IPPort must exist in the scene or the next line throws NullReferenceException; it is
		// destroyed at the end of Start, so every value has to be read before then.
		GameObject ip = GameObject.Find("IPPort");
		
		IP = ip.transform.GetComponent<IPPort>().GetIp();
		// int.Parse throws FormatException if the stored port text is not a whole number.
		port = int.Parse(ip.transform.GetComponent<IPPort>().GetPort());
		isServer = ip.transform.GetComponent<IPPort>().GetServer();
		
		if(isServer)
		{
			Network.incomingPassword = ip.transform.GetComponent<IPPort>().GetPassword();
			// Hosts at most two connections with NAT punchthrough enabled, and incoming
			// connections must give the password set just above.
			Network.InitializeServer(2, port, true);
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
	/// Runs on the server when a client joins, so the server builds the map and starts the spawn
	/// handshake checked in FixedUpdate.
	/// </summary>
	void OnPlayerConnected(NetworkPlayer player)
	{
		GameObject.Find("MapGenerator").GetComponent<MapGeneration>().SpawnMap();
		startSpawn = true;
		
	}
	
	
	/// <summary>
	/// RPCMode.AllBuffered also runs this on the sending server itself, so both peers set the flag.
	/// </summary>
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
	/// The spawn runs in two phases. While startSpawn is set and the map is finished, each peer
	/// sends its ready RPC on every fixed step until both flags are set. On the next step it spawns
	/// the units once and clears startSpawn, so neither branch runs again.
	/// </summary>
	void FixedUpdate()
	{
		if(startSpawn && GameObject.Find("MapGenerator").GetComponent<MapGeneration>().IsFinished() && serverStartSpawn && clientStartSpawn)
		{
			try{
			int x = 4;
			int y = GameObject.Find("MapGenerator").GetComponent<MapGeneration>().GetLength()/2;
			y = 69;
			// Server units start at x = GetLength() - 7, y = 5, and client units at x = 4, y = 69;
			// with a length of 20 the server uses (13,5), (14,5) and (15,5).
			if(Network.peerType == NetworkPeerType.Server)
			{
				x = GameObject.Find("MapGenerator").GetComponent<MapGeneration>().GetLength() -7;
				y = 5;
			}

			if(Network.peerType == NetworkPeerType.Server)
			{
				GameObject newplayer;
				newplayer = (GameObject)Network.Instantiate(Resources.Load("Scavenger"), new Vector3(0,0,0), Quaternion.identity, 0);
				newplayer.GetComponent<UnitBaseClass>().SetTeam();
				newplayer.GetComponent<UnitBaseClass>().Spawn(x, y);
				// Material slot 1 of the unit's skinned mesh takes the team colour, red for the
				// server and blue for the client; a mesh with fewer than two materials throws here
				// and reaches the catch below.
				newplayer.GetComponentInChildren<SkinnedMeshRenderer>().renderer.materials[1].SetColor("_Color", Color.red);
				GetComponent<UnitList>().AddMember(newplayer);
				
				newplayer = (GameObject)Network.Instantiate(Resources.Load("Scavenger"), new Vector3(0,0,0), Quaternion.identity, 0);
				newplayer.GetComponent<UnitBaseClass>().SetTeam();
				newplayer.GetComponent<UnitBaseClass>().Spawn(x+1, y);
				newplayer.GetComponentInChildren<SkinnedMeshRenderer>().renderer.materials[1].SetColor("_Color", Color.red);
				GetComponent<UnitList>().AddMember(newplayer);
				
				newplayer = (GameObject)Network.Instantiate(Resources.Load("Scavenger"), new Vector3(0,0,0), Quaternion.identity, 0);
				newplayer.GetComponent<UnitBaseClass>().SetTeam();
				newplayer.GetComponent<UnitBaseClass>().Spawn(x+2, y);
				newplayer.GetComponentInChildren<SkinnedMeshRenderer>().renderer.materials[1].SetColor("_Color", Color.red);
				GetComponent<UnitList>().AddMember(newplayer);
			}
			else
			{
				GameObject newplayer;
				newplayer = (GameObject)Network.Instantiate(Resources.Load("Scavenger"), new Vector3(0,0,0), Quaternion.identity, 0);
				newplayer.GetComponent<UnitBaseClass>().SetTeam();
				newplayer.GetComponent<UnitBaseClass>().Spawn(x, y);
				newplayer.GetComponentInChildren<SkinnedMeshRenderer>().renderer.materials[1].SetColor("_Color", Color.blue);
				GetComponent<UnitList>().AddMember(newplayer);
				
				newplayer = (GameObject)Network.Instantiate(Resources.Load("Scavenger"), new Vector3(0,0,0), Quaternion.identity, 0);
				newplayer.GetComponent<UnitBaseClass>().SetTeam();
				newplayer.GetComponent<UnitBaseClass>().Spawn(x+1, y);
				newplayer.GetComponentInChildren<SkinnedMeshRenderer>().renderer.materials[1].SetColor("_Color", Color.blue);
				GetComponent<UnitList>().AddMember(newplayer);
				
				newplayer = (GameObject)Network.Instantiate(Resources.Load("Scavenger"), new Vector3(0,0,0), Quaternion.identity, 0);
				newplayer.GetComponent<UnitBaseClass>().SetTeam();
				newplayer.GetComponent<UnitBaseClass>().Spawn(x+2, y);
				newplayer.GetComponentInChildren<SkinnedMeshRenderer>().renderer.materials[1].SetColor("_Color", Color.blue);
				GetComponent<UnitList>().AddMember(newplayer);
			}
			// Runs after the units exist, so survivors are on their tiles before visibility is
			// gathered.
			SurvivorSetPosition();
			// Cleared once every step above succeeds; if something throws, the catch clears it too
			// and passes the error on, so the spawn is not run again.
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
	/// Marks the tile of each Survivor-tagged object as occupied. Tiles are found by the name "X Y"
	/// built from the survivor's location, so a survivor at (3, 7) looks for an object named "3 7".
	/// Survivors with no such tile are skipped.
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
	
	/// <summary>
	/// Marks tile "x y" as occupied by the first Survivor on those coordinates. Unlike
	/// SurvivorSetPosition it reads TileInfo from the tile object itself, not from its children. It
	/// does nothing if the tile or a matching survivor is not found.
	/// </summary>
	[RPC]
	void SetTile(int x, int y)
	{
		GameObject setTile = null; 
		setTile = GameObject.Find(x +" "+ y);
		if(setTile != null)
		{
			GameObject[] survivors;
			survivors = GameObject.FindGameObjectsWithTag("Survivor");
			if(survivors.Length != 0)
			{
				foreach (GameObject survivor in survivors)
				{
					if(survivor.GetComponent<SurvivorScript>().locationX == x && survivor.GetComponent<SurvivorScript>().locationY == y)
					{
						setTile.GetComponent<TileInfo>().SetOccupied(survivor);
						break; // we dont need to go over the rest of the survivors at this point
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The client does not call SpawnMap; like the server, it waits for IsFinished in FixedUpdate.
	/// </summary>
	void OnConnectedToServer() 
	{ 
		startSpawn = true;
		
	}
	
	/// <summary>
	/// Removes the departed player's buffered RPCs and network-instantiated objects. It then calls
	/// GameOver(true) only if the game is not already over, so that call runs once.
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
	/// Losing the server ends the game under the same gameOver guard.
	/// </summary>
	void OnDisconnectedFromServer()
	{
		if(!GameObject.Find("MapGenerator").GetComponent<WinningConditions>().gameOver)
		{
		GameObject.Find("MapGenerator").GetComponent<WinningConditions>().GameOver(true);
		}
	}
}
