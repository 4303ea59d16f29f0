/*
 * Decides when a networked match ends and records whether this peer won. On the server, Update
 * waits until PlayerTwo-tagged units exist, then each frame ends the match when either tag has no
 * units left or a tagged base reports itself destroyed. The server calls GameOver locally with its
 * own result and sends the opposite result to the other peers by RPC. Non-server peers only send a
 * forfeit and otherwise learn the outcome from that RPC; other scripts read it through isGameOver
 * and DidWin.
 */
using UnityEngine;

public class WinningConditions : MonoBehaviour {
	public bool gameStart;
	public bool gameOver;
	private bool isWinner;
	private bool forfeit;

	public bool isGameOver(){
		return gameOver;
	}

	public bool DidWin(){
		return isWinner;
	}
	
	/// <summary>
	/// The flag is only acted on in the next Update, which then clears it.
	/// </summary>
	public void setForfeit(bool val){
		forfeit = val;
	}

	[RPC]
	public void GameOver(bool winner) {
		// Freezes scaled time on this peer; Update keeps running, but its checks stop once the game
		// is over.
		Time.timeScale = 0;
		gameOver = true;
		isWinner = winner;

		GameObject[] enemyUnits;
		// Looks up the camera's SkinScript by name each call; the lookup runs before any unit is
		// touched.
		SkinScript ss = GameObject.Find ("Main Camera").GetComponent<SkinScript> ();
		// The server clears selection on PlayerOne-tagged units and other peers on
		// PlayerTwo-tagged units.
		if (Network.peerType == NetworkPeerType.Server) {
			enemyUnits = GameObject.FindGameObjectsWithTag ("PlayerOne");
		} else {
			enemyUnits = GameObject.FindGameObjectsWithTag ("PlayerTwo");
		}
		ss.SetTribeMember (null);
		foreach (GameObject g in enemyUnits) {
			// Only selected units are reset, dropping their pending action and both highlight
			// grids.
			if(g.GetComponent<UnitBaseClass>().GetSelected()){
				g.GetComponent<UnitBaseClass>().NotSelected();
				g.GetComponent<UnitBaseClass>().ClearAction();
				g.GetComponent<UnitBaseClass>().RemoveAttackGrid();
				g.GetComponent<UnitBaseClass>().RemoveMovementGrid();
			}
		}
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (Network.peerType == NetworkPeerType.Server) {
			if (forfeit) {
				isWinner = false;
				gameOver = true;
				// The forfeiting peer loses and tells the other it won, once; buffered so late
				// joiners still get it.
				networkView.RPC ("GameOver", RPCMode.OthersBuffered, true);
				Time.timeScale = 0;
				forfeit = false;
				
			} 
			// gameStart stays false, and no end check runs, until at least one PlayerTwo-tagged
			// object exists.
			if (!gameStart) {
				GameObject[] playerTwoUnits = GameObject.FindGameObjectsWithTag ("PlayerTwo");
				if (playerTwoUnits.Length != 0) {
					playerTwoUnits = GameObject.FindGameObjectsWithTag ("PlayerTwo");
					if (playerTwoUnits.Length != 0) {
						gameStart = true;
					}
				}
			} else {
				GameObject[] enemyUnits;
				if (Network.peerType == NetworkPeerType.Server) {
					enemyUnits = GameObject.FindGameObjectsWithTag ("PlayerTwo");
				} else {
					enemyUnits = GameObject.FindGameObjectsWithTag ("PlayerOne");
				}
				// The !gameOver guard lets only the first condition met in a frame end the match.
				// Here, with no PlayerTwo units left, the server wins.
				if (enemyUnits.Length == 0 && !gameOver) {
					isWinner = true;
					networkView.RPC ("GameOver", RPCMode.OthersBuffered, false);
					GameOver (true);
					Time.timeScale = 0;
				}
				enemyUnits = null;
				if (Network.peerType == NetworkPeerType.Server) {
					enemyUnits = GameObject.FindGameObjectsWithTag ("PlayerOne");
				} else {
					enemyUnits = GameObject.FindGameObjectsWithTag ("PlayerTwo");
				}	
				// With no PlayerOne units left, the server loses.
				if (enemyUnits.Length == 0 && !gameOver) {
					networkView.RPC ("GameOver", RPCMode.OthersBuffered, true);
					GameOver (false);
					Time.timeScale = 0;
				}
				enemyUnits = null;
				
				// A destroyed PlayerOneBase makes the server lose.
				GameObject homeBase = GameObject.FindGameObjectWithTag ("PlayerOneBase");
				if (homeBase != null && homeBase.GetComponent<HomeBaseScript> ().BaseDestroyed () && !gameOver) {
					if (Network.peerType == NetworkPeerType.Server) {
						GameOver (false);
						networkView.RPC ("GameOver", RPCMode.OthersBuffered, true);
					} else {
						isWinner = true;
						GameOver (true);
						networkView.RPC ("GameOver", RPCMode.OthersBuffered, false);
					}
					Time.timeScale = 0;
					
				}
				homeBase = null;
				// A destroyed PlayerTwoBase makes the server win.
				homeBase = GameObject.FindGameObjectWithTag ("PlayerTwoBase");
				if (homeBase != null && homeBase.GetComponent<HomeBaseScript> ().BaseDestroyed () && !gameOver) {
					if (Network.peerType == NetworkPeerType.Server) {
						isWinner = true;
						GameOver (true);
						networkView.RPC ("GameOver", RPCMode.OthersBuffered, false);
					} else {
						GameOver (false);
						networkView.RPC ("GameOver", RPCMode.OthersBuffered, true);
					}
					Time.timeScale = 0;
					
				}
			}
		} else {
			// A non-server peer checks only for its own forfeit here.
			if(forfeit){
				isWinner=false;
				gameOver=true;
				networkView.RPC("GameOver", RPCMode.OthersBuffered, true);
				Time.timeScale=0;
				forfeit=false;
				
			}
		}
	}
}
