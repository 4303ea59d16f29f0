/*
 * Handles hover feedback and networked position updates for an object standing on the hex map.
 * Hovering an object not owned by the local side switches to the attack cursor, swaps each
 * selected friendly unit's movement grid for its attack grid, and shows the hit chance of the tile
 * under it; leaving reverses the grids and cursor. Moves go out as a buffered RPC that stores the
 * new coordinates on every peer and greys the model.
 */
using UnityEngine;

public class SurvivorScript : MonoBehaviour
{
	public int locationX;
	
	public int locationY;
	
	public Texture2D cursorTexture;
	
	private Transform chanceToHit;

	public void Kill()
	{
        // Network.Destroy removes the object on all peers, not just locally.
        Network.Destroy(gameObject);
	}

	private void OnMouseEnter()
	{
		// HitChance is looked up under the parent; OnMouseExit reads this field, so it depends on
		// OnMouseEnter having set it.
		chanceToHit = gameObject.transform.parent.FindChild("HitChance");
		
		TextMesh textMesh = (TextMesh)chanceToHit.GetComponent("TextMesh");
		
		// The server owns PlayerOne and a client owns PlayerTwo; only objects with another tag get
		// the attack hover, so hovering an own unit only fetches the text.
		if (Network.peerType == NetworkPeerType.Server && tag != "PlayerOne")
		{
			Cursor.SetCursor(cursorTexture, new Vector2(0, 0), CursorMode.Auto);

			GameObject[] go;

            if (Network.peerType == NetworkPeerType.Server)
			{
                go = GameObject.FindGameObjectsWithTag("PlayerOne");
			}
			else
			{
				go = GameObject.FindGameObjectsWithTag("PlayerTwo");
			}

			foreach (GameObject h in go)
			{
				// Only units reporting selected swap from movement grid to attack grid.
				if (h.GetComponent<UnitBaseClass>().GetSelected())
				{
					h.GetComponent<UnitBaseClass>().RemoveMovementGrid();
					h.GetComponent<UnitBaseClass>().DisplayAttackGrid();
				}
			}
			
			// Coordinates come from the parent's SurvivorScript, not from this object's fields, so
			// the parent must carry the component.
			int tileX = transform.parent.GetComponent<SurvivorScript>().locationX;

            int tileY = transform.parent.GetComponent<SurvivorScript>().locationY;

			// Tiles are found by name as "x y", e.g. "4 7"; the cast truncates attackPercentage,
			// so 66.9 shows as 66%.
			GameObject tile = GameObject.Find(tileX.ToString() + " " + tileY.ToString());

			int percentage = (int)tile.transform.GetChild(0).GetComponent<TileInfo>().attackPercentage;

			textMesh.text = (percentage.ToString() + "%");

            chanceToHit.renderer.enabled = true;
		}
		else if (Network.peerType != NetworkPeerType.Server && tag != "PlayerTwo")
		{
			Cursor.SetCursor(cursorTexture, new Vector2(0, 0), CursorMode.Auto);

            GameObject[] go;

            if (Network.peerType == NetworkPeerType.Server)
            {
                go = GameObject.FindGameObjectsWithTag("PlayerOne");
            }
            else
            {
                go = GameObject.FindGameObjectsWithTag("PlayerTwo");
            }

            foreach (GameObject h in go)
            {
                if (h.GetComponent<UnitBaseClass>().GetSelected())
                {
                    h.GetComponent<UnitBaseClass>().RemoveMovementGrid();
                    h.GetComponent<UnitBaseClass>().DisplayAttackGrid();
                }
            }
			
			int tileX = transform.parent.GetComponent<SurvivorScript>().locationX;

            int tileY = transform.parent.GetComponent<SurvivorScript>().locationY;

            GameObject tile = GameObject.Find(tileX.ToString() + " " + tileY.ToString());

            int percentage = (int)tile.transform.GetChild(0).GetComponent<TileInfo>().attackPercentage;
			
			textMesh.text = percentage.ToString() + "%";

            chanceToHit.renderer.enabled = true;
        }
	}

	private void OnMouseExit()
	{
        // Same ownership test as OnMouseEnter, so grids swap back only for objects that received
        // the attack hover.
        if (Network.peerType == NetworkPeerType.Server && tag != "PlayerOne")
        {
            // A null texture restores the default cursor.
            Cursor.SetCursor(null, new Vector2(0, 0), CursorMode.Auto);
            
			GameObject[] go;

            if (Network.peerType == NetworkPeerType.Server)
            {
                go = GameObject.FindGameObjectsWithTag("PlayerOne");
            }
            else
            {
                go = GameObject.FindGameObjectsWithTag("PlayerTwo");
            }

			foreach (GameObject h in go)
			{
				if (h.GetComponent<UnitBaseClass>().GetSelected())
				{
					h.GetComponent<UnitBaseClass>().RemoveAttackGrid();
					h.GetComponent<UnitBaseClass>().DisplayMovementGrid();
				}
			}
        }
        else if (Network.peerType != NetworkPeerType.Server && tag != "PlayerTwo")
        {
            Cursor.SetCursor(null, new Vector2(0, 0), CursorMode.Auto);
            
			GameObject[] go;

            if (Network.peerType == NetworkPeerType.Server)
            {
                go = GameObject.FindGameObjectsWithTag("PlayerOne");
            }
            else
            {
                go = GameObject.FindGameObjectsWithTag("PlayerTwo");
            }

            foreach (GameObject h in go)
            {
                if (h.GetComponent<UnitBaseClass>().GetSelected())
                {
                    h.GetComponent<UnitBaseClass>().RemoveAttackGrid();
                    h.GetComponent<UnitBaseClass>().DisplayMovementGrid();
                }
            }
        }
		// Hidden for every hovered object, owned or not.
		chanceToHit.renderer.enabled = false;
	}
	
	public void NetworkUpdateLocation(int tempX, int tempY)
	{
		// AllBuffered also replays the move to peers that join later.
		networkView.RPC("UpdateLocation", RPCMode.AllBuffered, tempX, tempY);
	}

	[RPC]
	private void UpdateLocation(int tempX, int tempY)
	{
		locationX = tempX;
		locationY = tempY;
		
		// Needs at least two materials on the skinned mesh; index 1 gets a gray colour, and every
		// material on the 0Scavenger child gets a gray outline.
		GetComponentInChildren<SkinnedMeshRenderer>().renderer.materials[1].SetColor("_Color", Color.gray);
		
		foreach (Material m in transform.FindChild("0Scavenger").renderer.materials)
		{
			m.SetColor("_OutlineColor", Color.gray);
		}
	}
}
