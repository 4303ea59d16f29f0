/*
 * Keeps the state of one hex board tile and turns it into the tile's highlight colour and its
 * occupant's visibility. Tile setup and occupant clearing go through buffered RPCs, so every peer,
 * late joiners included, replays them and ends with the same grid indices, offsets and occupant.
 * NetworkChangeStats also stores the tile's parent in MapGeneration.hexGridV2. TileUpdate checks
 * occupant, activeTile, movement, attack and the base flags in a fixed order to pick one look, and
 * OnMouseExit reruns it. Start caches WinningConditions, which OnMouseOver reads.
 */
using UnityEngine;

public class TileInfo : MonoBehaviour {
	/// <summary>
	/// Set in Start; while it reports the game over, OnMouseOver paints nothing.
	/// </summary>
	private WinningConditions gameOver;
	/// <summary>
	/// Offsets computed from the grid indices in NetworkChangeStats.
	/// </summary>
	public float x;
	public float y;
	public float tempZ;
	/// <summary>
	/// Grid column and row, the same indices used for the parent's name and its hexGridV2 slot.
	/// </summary>
	public int w;
	public int h;
	public bool activeTile;
	public bool movement;
	/// <summary>
	/// NetworkChangeStats resets this to zero along with the other highlight flags.
	/// </summary>
	public int movementAway;
	public bool attack;
	public float attackPercentage;
	public bool visible;
	/// <summary>
	/// The object standing on the tile. Its tag, matched against enemy, ally or "Survivor", decides
	/// how TileUpdate shows it.
	/// </summary>
	public GameObject occupied;
	public bool playerOneBaseTile;
	public bool playerTwoBaseTile;
	public GameObject previousTile;
	public float angle;
	/// <summary>
	/// Both are rewritten at the start of every TileUpdate: the server counts PlayerOne as its own
	/// side, and a client counts PlayerTwo.
	/// </summary>
	public string enemy;
	public string ally;
	
	public GameObject GetOccupied(){
		return occupied;
	}
	/// <summary>
	/// Sets only this peer's copy; no RPC is sent, so other peers keep their own value.
	/// </summary>
	public void SetOccupied(GameObject tempObject){
		occupied = tempObject;
	}
	/// <summary>
	/// The buffered RPC also runs on the caller and is replayed to peers that join later, so every
	/// copy of the tile ends up empty.
	/// </summary>
	public void NullOccupied(){
		networkView.RPC("NetworkNullOccupied", RPCMode.AllBuffered);
	}
	/// <summary>
	/// Clears only this peer's copy, with no network traffic.
	/// </summary>
	public void LocalNullOccupied(){
		occupied = null;
	}
	
	[RPC]
	private void NetworkNullOccupied(){
		occupied = null;
	}
	
	/// <summary>
	/// Names the parent "w h", for example "3 5", which is the same format NetworkChangeStats uses.
	/// </summary>
	void OnNetworkInstantiate (NetworkMessageInfo info) {
        transform.parent.gameObject.name = w + " " + h;
	}
	
	//Change stats based on width and height
	public void ChangeStats(int tempI, int tempJ, float tempZ, bool light, bool active, int start, bool tempPlayerOneBase, bool tempPlayerTwoBase){
		// Forwards every argument unchanged through a buffered RPC, so the work happens in
		// NetworkChangeStats on every peer, this one included.
		networkView.RPC("NetworkChangeStats", RPCMode.AllBuffered, tempI, tempJ, tempZ, light, active, start, tempPlayerOneBase, tempPlayerTwoBase);
	}
	
	[RPC]
	void NetworkChangeStats(int tempI, int tempJ, float tempZ, bool light, bool active, int start, bool tempPlayerOneBase, bool tempPlayerTwoBase){
		transform.parent.gameObject.name = tempI + " " + tempJ;
		transform.parent.gameObject.layer = 8;
		w = tempI;
		h = tempJ;
		activeTile = active;
		x = 0f + (tempI*1.125f);
		y = tempZ + ((tempJ-start)*2.25f);
		// Clears every highlight flag, so a tile that is set up again starts with no movement,
		// attack or visibility state.
		visible = false;
		attack = false;
		movement = false;
		movementAway = 0;
		attackPercentage = 0;
		playerOneBaseTile = tempPlayerOneBase;
		playerTwoBaseTile = tempPlayerTwoBase;
		// The first Light-tagged object whose LightClass location equals (tempI, tempJ) becomes
		// the occupant. An object without LightClass throws on the property read, and the empty
		// catch skips it. If nothing matches, occupied keeps its previous value.
		if(light){
			GameObject[] tempLights = GameObject.FindGameObjectsWithTag("Light");
			foreach (GameObject tempLight in tempLights) {
				try{
				if(tempLight.GetComponent<LightClass>().locationX == tempI && tempLight.GetComponent<LightClass>().locationY == tempJ){
					occupied = tempLight;
					break;
				}
				}catch{}
			}
		}else{
			// Otherwise the occupant is cleared; this RPC itself runs on every peer.
			LocalNullOccupied();
		}
		// If MapGenerator is missing or the indices fall outside hexGridV2, the failure is logged
		// with the indices and the RPC still finishes.
		try{
		GameObject.Find("MapGenerator").GetComponent<MapGeneration>().hexGridV2[tempI,tempJ] = transform.parent.gameObject;}catch{Debug.Log(tempI+" "+tempJ);}
	}
	// Use this for initialization
	void Start () {
		// Needs an object named "MapGenerator" that carries WinningConditions.
		gameOver = GameObject.Find("MapGenerator").GetComponent<WinningConditions>();
	}
	
	//Update the tiles based on if they are occupied, visible, or have a character on top
	public void TileUpdate () {
		if(Network.peerType == NetworkPeerType.Server){
			enemy = "PlayerTwo";
			ally = "PlayerOne";
		}else{
			enemy = "PlayerOne";
			ally = "PlayerTwo";
		}
		// Branches are checked in order, so an occupant's tag outranks every flag below it. A
		// hidden enemy has its renderers and collider turned off, which keeps mouse and raycast
		// hits from reaching it.
		if(occupied != null && occupied.tag == enemy){
			if(visible){
				occupied.transform.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
				occupied.transform.FindChild("Aura").renderer.enabled = true;
				occupied.transform.FindChild("CharacterLight").light.enabled = true;
				occupied.transform.FindChild("Health").renderer.enabled = true;
				// Walks the rig bone by bone to the weapon. Any missing child along the path makes
				// FindChild return null, and the next .transform access throws.
				occupied.transform.FindChild("Bip001").transform.FindChild("Bip001 Pelvis").transform.FindChild("Bip001 Spine").transform.FindChild("Bip001 Spine1").transform.FindChild("Bip001 Spine2").transform.FindChild("Bip001 R Clavicle").transform.FindChild("Bip001 R UpperArm").transform.FindChild("Bip001 R Forearm").transform.FindChild("Bip001 R Hand").transform.FindChild("Weapon").renderer.enabled = true;
				occupied.collider.enabled = true;
				renderer.material.color = new Color(Color.red.r, Color.red.g,Color.red.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.red.r, Color.red.g,Color.red.b, 0.5f));
				renderer.enabled = true;
			}else{
				occupied.transform.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
				occupied.transform.FindChild("Aura").renderer.enabled = false;
				occupied.transform.FindChild("CharacterLight").light.enabled = false;
				occupied.transform.FindChild("Health").renderer.enabled = false;
				occupied.transform.FindChild("Bip001").transform.FindChild("Bip001 Pelvis").transform.FindChild("Bip001 Spine").transform.FindChild("Bip001 Spine1").transform.FindChild("Bip001 Spine2").transform.FindChild("Bip001 R Clavicle").transform.FindChild("Bip001 R UpperArm").transform.FindChild("Bip001 R Forearm").transform.FindChild("Bip001 R Hand").transform.FindChild("Weapon").renderer.enabled = false;
				occupied.collider.enabled = false;
				renderer.material.color = new Color(Color.white.r, Color.white.g,Color.white.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f));
				renderer.enabled = false;
			}
		}else if(occupied != null && occupied.tag == ally){
			occupied.transform.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
			occupied.transform.FindChild("Aura").renderer.enabled = true;
			occupied.transform.FindChild("CharacterLight").light.enabled = true;
			occupied.transform.FindChild("Health").renderer.enabled = true;
			occupied.transform.FindChild("Stamina").renderer.enabled = true;
			occupied.transform.FindChild("Bip001").transform.FindChild("Bip001 Pelvis").transform.FindChild("Bip001 Spine").transform.FindChild("Bip001 Spine1").transform.FindChild("Bip001 Spine2").transform.FindChild("Bip001 R Clavicle").transform.FindChild("Bip001 R UpperArm").transform.FindChild("Bip001 R Forearm").transform.FindChild("Bip001 R Hand").transform.FindChild("Weapon").renderer.enabled = true;
			occupied.collider.enabled = true;
			renderer.material.color = new Color(Color.green.r, Color.green.g,Color.green.b, 0.5f);
			renderer.material.SetColor("_Emission",new Color(Color.green.r, Color.green.g,Color.green.b, 0.5f));
			renderer.enabled = true;
		}else if(occupied != null && occupied.tag == "Survivor"){
			if(visible){
				occupied.transform.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
				occupied.transform.FindChild("Bip001").transform.FindChild("Bip001 Pelvis").transform.FindChild("Bip001 Spine").transform.FindChild("Bip001 Spine1").transform.FindChild("Bip001 Spine2").transform.FindChild("Bip001 R Clavicle").transform.FindChild("Bip001 R UpperArm").transform.FindChild("Bip001 R Forearm").transform.FindChild("Bip001 R Hand").transform.FindChild("Weapon").renderer.enabled = true;
				occupied.collider.enabled = true;
				renderer.material.color = new Color(Color.yellow.r, Color.yellow.g,Color.yellow.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.yellow.r, Color.yellow.g,Color.yellow.b, 0.5f));
				renderer.enabled = true;
			}else{
				occupied.transform.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
				occupied.transform.FindChild("Bip001").transform.FindChild("Bip001 Pelvis").transform.FindChild("Bip001 Spine").transform.FindChild("Bip001 Spine1").transform.FindChild("Bip001 Spine2").transform.FindChild("Bip001 R Clavicle").transform.FindChild("Bip001 R UpperArm").transform.FindChild("Bip001 R Forearm").transform.FindChild("Bip001 R Hand").transform.FindChild("Weapon").renderer.enabled = false;
				occupied.collider.enabled = false;
				renderer.material.color = new Color(Color.white.r, Color.white.g,Color.white.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f));
				renderer.enabled = false;
			}
		}else if(!activeTile){
			if(visible){
				renderer.material.color = new Color(Color.black.r, Color.black.g,Color.black.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.yellow.r, Color.yellow.g, Color.yellow.b, 0.5f));
				renderer.enabled = true;
			}else{
				renderer.material.color = new Color(Color.white.r, Color.white.g,Color.white.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f));
				renderer.enabled = false;
			}
		}else if(movement){
			renderer.material.color = new Color(Color.blue.r, Color.blue.g,Color.blue.b, 0.5f);
			renderer.material.SetColor("_Emission",new Color(Color.white.r, Color.white.g,Color.white.b, 0.5f));
			renderer.enabled = true;
		}else if(attack){
			renderer.material.color = new Color(Color.magenta.r, Color.magenta.g,Color.magenta.b, 0.5f);
			renderer.material.SetColor("_Emission",new Color(Color.magenta.r, Color.magenta.g,Color.magenta.b, 0.5f));
			renderer.enabled = true;
		}else if(playerOneBaseTile && visible){
			if(Network.peerType == NetworkPeerType.Server){
				renderer.material.color = new Color(Color.green.r, Color.green.g,Color.green.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.green.r, Color.green.g,Color.green.b, 0.5f));
				renderer.enabled = true;
			
			}else{
			
				renderer.material.color = new Color(Color.red.r, Color.red.g,Color.red.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.red.r, Color.red.g,Color.red.b, 0.5f));
				renderer.enabled = true;
			}
		}else if(playerTwoBaseTile && visible){
			if(Network.peerType == NetworkPeerType.Server){
				renderer.material.color = new Color(Color.red.r, Color.red.g,Color.red.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.red.r, Color.red.g,Color.red.b, 0.5f));
				renderer.enabled = true;
			
			}else{
			
				renderer.material.color = new Color(Color.green.r, Color.green.g,Color.green.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.green.r, Color.green.g,Color.green.b, 0.5f));
				renderer.enabled = true;
			}
		}else if(occupied == null && !attack && !movement){
			if(visible){
				renderer.material.color = new Color(Color.white.r, Color.white.g,Color.white.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.black.r, Color.black.g,Color.black.b, 0.5f));
				renderer.enabled = false;
			}else{
				renderer.material.color = new Color(Color.white.r, Color.white.g,Color.white.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.black.r, Color.black.g,Color.black.b, 0.5f));
				renderer.enabled = false;
			}
		}
	}
	
	//When the mouse is over the tile makes the tile yellow such as the tile is active or red to show it is an attackable tile
	void OnMouseOver(){
		// This runs each frame while the cursor stays on the tile. An attack tile turns red and
		// outranks the yellow hover of a visible tile; any other tile keeps its colour.
		if(!gameOver.isGameOver()){
			if(attack){
				renderer.material.color = new Color(Color.red.r, Color.red.g,Color.red.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.red.r, Color.red.g,Color.red.b, 0.5f));
				renderer.enabled = true;
			}else if(visible){
				renderer.material.color = new Color(Color.yellow.r, Color.yellow.g,Color.yellow.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.yellow.r, Color.yellow.g,Color.yellow.b, 0.5f));
				renderer.enabled = true;
			}
		}
	}
	
	//When the mouse exits the tile then update the tiles
	void OnMouseExit(){
		// Recomputes the tile first, then repaints movement, attack, base and visible inactive
		// tiles on top of that. Movement gets blue emission here instead of TileUpdate's white. A
		// visible inactive tile gets black emission instead of yellow. A movement or attack flag
		// overrides an occupant's colour.
		TileUpdate();
		if(movement){
			renderer.material.color = new Color(Color.blue.r, Color.blue.g,Color.blue.b, 0.5f);
			renderer.material.SetColor("_Emission",new Color(Color.blue.r, Color.blue.g,Color.blue.b, 0.5f));
			renderer.enabled = true;
		}else if(attack){
			renderer.material.color = new Color(Color.magenta.r, Color.magenta.g,Color.magenta.b, 0.5f);
			renderer.material.SetColor("_Emission",new Color(Color.magenta.r, Color.magenta.g,Color.magenta.b, 0.5f));
			renderer.enabled = true;
		}else if(playerOneBaseTile && visible ){
			if(Network.peerType == NetworkPeerType.Server){
				renderer.material.color = new Color(Color.green.r, Color.green.g,Color.green.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.green.r, Color.green.g,Color.green.b, 0.5f));
				renderer.enabled = true;
			
			}else{
			
				renderer.material.color = new Color(Color.red.r, Color.red.g,Color.red.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.red.r, Color.red.g,Color.red.b, 0.5f));
				renderer.enabled = true;
			}
		}else if(playerTwoBaseTile && visible){
			if(Network.peerType == NetworkPeerType.Server){
				renderer.material.color = new Color(Color.red.r, Color.red.g,Color.red.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.red.r, Color.red.g,Color.red.b, 0.5f));
				renderer.enabled = true;
			
			}else{
			
				renderer.material.color = new Color(Color.green.r, Color.green.g,Color.green.b, 0.5f);
				renderer.material.SetColor("_Emission",new Color(Color.green.r, Color.green.g,Color.green.b, 0.5f));
				renderer.enabled = true;
			}
		}else if(!activeTile && visible){
			renderer.material.color = new Color(Color.black.r, Color.black.g,Color.black.b, 0.5f);
			renderer.material.SetColor("_Emission",new Color(Color.black.r, Color.black.g,Color.black.b, 0.5f));
			renderer.enabled = true;
		}
	}
	
	public void OnDeath(){
		// Only the colours change and renderer.enabled is left as it is, so a hidden tile stays
		// hidden.
		renderer.material.color = new Color(Color.magenta.r, Color.magenta.g,Color.magenta.b, 0.5f);
		renderer.material.SetColor("_Emission",new Color(Color.magenta.r, Color.magenta.g,Color.magenta.b, 0.5f));
	}
}
