/*
 * Turns mouse clicks into unit commands for the local side. A left click outside the bottom HUD
 * strips is raycast through the scene. The hits are reordered so an own unit comes first, then
 * walked to select a unit, move the selected unit to a hex tile, or have it attack an enemy unit,
 * a survivor or a light. Which units count as own is chosen by network role: the server plays
 * PlayerOne and any other peer plays PlayerTwo. A right click clears the selection, and hit or
 * miss markers are spawned on every peer through the HitMiss RPC. Start must run before Update,
 * because Update uses the two components that Start looks up.
 */
using UnityEngine;
using System;

public class ClickScript : MonoBehaviour
{

    /// <summary>
    /// The selection holder on the Main Camera. It is told which unit is selected, or given null
    /// when the selection is cleared.
    /// </summary>
    private SkinScript actions;
    /// <summary>
    /// Checked before any left click is handled, so left clicks do nothing once it reports the game
    /// is over.
    /// </summary>
    private WinningConditions gameOver;

    // Use this for initialization
    void Start()
    {
        // Both lookups go by object name. If either object is missing, Find yields null and the
        // GetComponent call then throws.
        actions = GameObject.Find("Main Camera").GetComponent<SkinScript>();
        gameOver = GameObject.Find("MapGenerator").GetComponent<WinningConditions>();
    }

    // Update is called once per frame
    void Update()
    {
        //Ignores left clicks within the bottom UI
        bool withinUI = Input.mousePosition.y <= Screen.height / 6 || ((Input.mousePosition.x < Screen.width / 5 || Input.mousePosition.x > (Screen.width / 5) * 4) && Input.mousePosition.y < Screen.height / 3);
        // withinUI is true in the bottom sixth of the screen, and in the left and right fifths up
        // to a third of the height. Screen sizes are ints, so the bounds use integer division. At
        // 1024 by 768 the bounds are y 128, x 204 and 816, and y 256, so a click at (100, 200) is
        // ignored while one at (500, 200) is handled.
        if (!withinUI && Input.GetMouseButtonDown(0) && !gameOver.isGameOver())
        {
            Ray destination = Camera.main.ScreenPointToRay(Input.mousePosition);
            // RaycastAll returns every collider along the ray, not only the nearest. A tile and
            // the unit standing on it can therefore both appear in the array.
            RaycastHit[] hit = Physics.RaycastAll(destination);
            if (hit != null)
            {
                String allyTag;
                String enemyTag;
                // The server commands PlayerOne units and attacks PlayerTwo. Every other peer
                // type, including one that is not connected, gets the reverse.
                if (Network.peerType == NetworkPeerType.Server) { //1==server for WW
                    allyTag = "PlayerOne";
                    enemyTag = "PlayerTwo";
                }
                else {
                    allyTag = "PlayerTwo";
                    enemyTag = "PlayerOne";
                }

                //If the unit is not highest ontop, graphic wise it is weird so swaps it so it is always on top
                int ally = 0;
                // ally ends as the index of the first hit tagged as own, or as hit.Length when
                // there is none. For hits tagged tile, PlayerTwo, PlayerOne on the server, the
                // loop stops at 2.
                foreach (RaycastHit h in hit) { //Finds how far into the array an ally is
                    if (h.transform.tag == allyTag)
                    {
                        break;
                    }
                    ally++;
                }
                // Moving the own unit to index 0 makes the select branch below run first. Its
                // break then skips the tile and any enemy under that unit. With no own unit in the
                // hits, the order is left unchanged.
                if (ally != hit.Length) { //If there is an ally swaps so its now first in the array
                    RaycastHit temp = hit[0];
                    hit[0] = hit[ally];
                    hit[ally] = temp;
                }

                //Loops through all objects found, only does stuff if finds one thats an ally
                foreach (RaycastHit h in hit)
                {
                    // Only the select branch breaks out of the loop. The other branches let it
                    // carry on, so one click can act on several hits in turn, such as an enemy and
                    // the tile under it.
                    if(h.transform.name == "HexTile") {
                        //Moving the unit, as selecting a blank space means the person wants to move (hopefully)
                        GameObject[] players;
                        if (Network.peerType == NetworkPeerType.Server) //1==server for WW
                            players = GameObject.FindGameObjectsWithTag("PlayerOne");
                        else
                            players = GameObject.FindGameObjectsWithTag("PlayerTwo");

                        foreach (GameObject g in players)
                        {
                            // Moves each selected own unit whose movement grid is shown. The tile
                            // must be flagged for movement and have no occupant, and CanMove must
                            // accept the tile's movementAway cost.
                            if (g.GetComponent<UnitBaseClass>().GetSelected() && g.GetComponent<UnitBaseClass>().GetMoveGrid() && h.transform.GetComponent<TileInfo>().movement && h.transform.GetComponent<TileInfo>().GetOccupied() == null && g.GetComponent<UnitBaseClass>().CanMove(h.transform.GetComponent<TileInfo>().movementAway))
                            {
                                g.GetComponent<UnitBaseClass>().GetStack(h.transform.GetComponent<TileInfo>().w, h.transform.GetComponent<TileInfo>().h);
                                g.GetComponent<UnitBaseClass>().RemoveMovementGrid();
                                // The old tile is found by its "x y" name built from the unit's
                                // current location. It must be cleared before locationX and
                                // locationY are overwritten below, or the wrong tile would be
                                // looked up. The new tile is marked occupied only after Move.
                                GameObject.Find(g.GetComponent<UnitBaseClass>().locationX + " " + g.GetComponent<UnitBaseClass>().locationY).GetComponentInChildren<TileInfo>().NullOccupied();
                                g.GetComponent<UnitBaseClass>().locationX = h.transform.GetComponent<TileInfo>().w;
                                g.GetComponent<UnitBaseClass>().locationY = h.transform.GetComponent<TileInfo>().h;
                                g.GetComponent<UnitBaseClass>().Move();
                                g.GetComponent<UnitBaseClass>().SetOccupied(h.transform.GetComponent<TileInfo>().w, h.transform.GetComponent<TileInfo>().h);
                            }
                        }
                    }
                    else {
                        if (h.transform.tag == allyTag)
                        {
                            GameObject[] players;
                            if (Network.peerType == NetworkPeerType.Server) //1==server for WW
                                players = GameObject.FindGameObjectsWithTag("PlayerOne");
                            else
                                players = GameObject.FindGameObjectsWithTag("PlayerTwo");

                            // The camera's selection is pointed at the clicked unit before the
                            // previous selection is undone.
                            actions.SetTribeMember(h.transform);
                            // Deselects every selected own unit by setting its outline to 0,
                            // clearing its pending action and removing both of its grids. These
                            // are the same steps the right click performs below.
                            foreach (GameObject g in players)
                            {
                                if (g.GetComponent<UnitBaseClass>().GetSelected())
                                {
                                    g.GetComponent<UnitBaseClass>().NotSelected();
                                    foreach (Material mat in g.transform.FindChild("0Scavenger").renderer.materials)
                                    {
                                        mat.SetFloat("_Outline", 0.0f);
                                    }
                                    g.GetComponent<UnitBaseClass>().ClearAction();
                                    g.GetComponent<UnitBaseClass>().RemoveAttackGrid();
                                    g.GetComponent<UnitBaseClass>().RemoveMovementGrid();
                                }
                            }
                            //Rim system used
                            h.transform.GetComponent<UnitBaseClass>().Selected();
                            // The clicked unit gets an outline of 0.0005 on each material of its
                            // 0Scavenger child. FindChild returns null when that child is absent,
                            // and this line then throws.
                            foreach (Material mat in h.transform.FindChild("0Scavenger").renderer.materials)
                            {
                                mat.SetFloat("_Outline", 0.0005f);
                            }
                            h.transform.GetComponent<UnitBaseClass>().DisplayMovementGrid();
                            h.transform.GetComponent<UnitBaseClass>().PlaySelect();
                            // Ends the hit loop, so nothing behind the newly selected unit is
                            // handled on this click.
                            break;

                        }
                        else if (h.transform.tag == enemyTag)
                        {
                            //ATTACK THE GUY
                            GameObject[] allies;
                            if (Network.peerType == NetworkPeerType.Server) //1==server for WW
                                allies = GameObject.FindGameObjectsWithTag("PlayerOne");
                            else
                                allies = GameObject.FindGameObjectsWithTag("PlayerTwo");

                            foreach (GameObject g in allies)
                            {
                                // The enemy's tile is looked up by its "x y" name and must have
                                // its attack flag set for the selected unit to act.
                                if (g.GetComponent<UnitBaseClass>().GetSelected() &&
                                    GameObject.Find(h.transform.GetComponent<UnitBaseClass>().locationX + " " + h.transform.GetComponent<UnitBaseClass>().locationY).GetComponentInChildren<TileInfo>().attack)
                                {
                                    if (g.GetComponent<UnitBaseClass>().CanAttack())
                                    {
                                        int attackChanceFromAttacker = UnityEngine.Random.Range(0, 100);
                                        // The target tile's percentage is the hit chance. The roll
                                        // is from 0 to 99, and a roll below that value hits.
                                        // For example, 80 hits on 80 of the 100 rolls.
                                        int attackChanceFromMap = (int)GameObject.Find(h.transform.GetComponent<UnitBaseClass>().locationX + " " + h.transform.GetComponent<UnitBaseClass>().locationY).GetComponentInChildren<TileInfo>().attackPercentage;
                                        // Attack runs before the roll is compared, so it is called
                                        // on a miss as well. Only Damaged, the log line and the
                                        // ranged effect depend on the roll.
                                        int attackAmount = g.GetComponent<UnitBaseClass>().Attack(h.transform.position);
                                        if (attackChanceFromAttacker < attackChanceFromMap)
                                        {
                                            h.transform.GetComponent<UnitBaseClass>().Damaged(attackAmount);
                                            Debug.Log(g.name + " Attacked " + h.transform.GetComponent<UnitBaseClass>().name);
                                            // The RPC goes to every peer, this one included, and
                                            // is buffered for peers that join later. Passing false
                                            // means a hit.
                                            networkView.RPC("HitMiss", RPCMode.AllBuffered, h.transform.position, false);
                                            // Checked by object name, so only units instantiated
                                            // from a HotShot prefab carry the "(Clone)" suffix and
                                            // play the ranged effect.
                                            if (g.GetComponent<UnitBaseClass>().name == "HotShot(Clone)")
                                            {
                                                g.GetComponent<UnitBaseClass>().activateRangedEffect(h.transform.position);
                                            }
                                        }
                                        else
                                        {
                                            g.GetComponent<UnitBaseClass>().PlaySound("Miss");
                                            // Passing true spawns the Miss marker instead.
                                            networkView.RPC("HitMiss", RPCMode.AllBuffered, h.transform.position, true);
                                        }
                                    }
                                    else
                                    {
                                        Debug.Log(g.name + " Failed to attack " + h.transform.GetComponent<UnitBaseClass>().name);
                                    }
                                }
                            }
                        }
                        else if (h.transform.tag == "SurvivorHit")
                        {
                            //Attack survivors! :D
                            GameObject[] allies;
                            if (Network.peerType == NetworkPeerType.Server) //1==server for WW
                                allies = GameObject.FindGameObjectsWithTag("PlayerOne");
                            else
                                allies = GameObject.FindGameObjectsWithTag("PlayerTwo");
                            foreach (GameObject g in allies)
                            {
                                // The survivor's collider sits on a child tagged SurvivorHit. The
                                // survivor's location and SurvivorScript live on that child's
                                // parent.
                                if (g.GetComponent<UnitBaseClass>().GetSelected() && GameObject.Find(h.transform.parent.GetComponent<SurvivorScript>().locationX + " " + h.transform.parent.GetComponent<SurvivorScript>().locationY).GetComponentInChildren<TileInfo>().attack)
                                {
                                    if (g.GetComponent<UnitBaseClass>().CanAttack())
                                    {
                                        // There is no roll here: a survivor is killed whenever the
                                        // unit can attack and the tile allows it. Afterwards the
                                        // cursor returns to the default and the unit's attack grid
                                        // is swapped for its movement grid.
                                        int attackAmount = g.GetComponent<UnitBaseClass>().Attack(h.transform.parent.position);
                                        h.transform.parent.GetComponent<SurvivorScript>().Kill();
                                        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
                                        g.GetComponent<UnitBaseClass>().RemoveAttackGrid();
                                        g.GetComponent<UnitBaseClass>().DisplayMovementGrid();
                                    }
                                }
                            }
                        }
                        else if (h.transform.tag == "Light")
                        {
                            //Destroy a Light!
                            GameObject[] allies;
                            if (Network.peerType == NetworkPeerType.Server) //1==server for WW
                                allies = GameObject.FindGameObjectsWithTag("PlayerOne");
                            else
                                allies = GameObject.FindGameObjectsWithTag("PlayerTwo");
                            // As with survivors, the hit collider belongs to a child, and the
                            // LightClass sits on its parent.
                            Transform light = h.transform.parent.transform;
                            foreach (GameObject g in allies)
                            {
                                // Besides the attack flag on the light's tile, this needs the
                                // unit's attack grid to be shown and the light not to be broken
                                // already.
                                if (g.GetComponent<UnitBaseClass>().GetSelected() && g.GetComponent<UnitBaseClass>().GetAttackGrid() && !light.transform.GetComponent<LightClass>().broken && GameObject.Find(light.transform.GetComponent<LightClass>().locationX + " " + light.transform.GetComponent<LightClass>().locationY).GetComponentInChildren<TileInfo>().attack)
                                {
                                    if (g.GetComponent<UnitBaseClass>().CanAttack())
                                    {
                                        // The lamp is destroyed without a roll once the attack
                                        // call is made.
                                        g.GetComponent<UnitBaseClass>().Attack(light.position);
                                        light.transform.GetComponent<LightClass>().DestroyLamp();
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }
        else if (Input.GetMouseButtonDown(1))
        {
            // This branch is reached whenever the left-click test fails. A right click therefore
            // clears the selection even over the HUD or after the game is over.
            GameObject[] players;
            if (Network.peerType == NetworkPeerType.Server) //1==server for WW
                players = GameObject.FindGameObjectsWithTag("PlayerOne");
            else
                players = GameObject.FindGameObjectsWithTag("PlayerTwo");

            // Passing null clears the camera's selection before the units themselves are
            // deselected.
            actions.SetTribeMember(null);
            foreach (GameObject g in players)
            {
                if (g.GetComponent<UnitBaseClass>().GetSelected())
                {
                    g.GetComponent<UnitBaseClass>().NotSelected();
                    foreach (Material mat in g.transform.FindChild("0Scavenger").renderer.materials)
                    {
                        mat.SetFloat("_Outline", 0.0f);
                    }
                    g.GetComponent<UnitBaseClass>().ClearAction();
                    g.GetComponent<UnitBaseClass>().RemoveAttackGrid();
                    g.GetComponent<UnitBaseClass>().RemoveMovementGrid();
                }
            }
        }
    }

    /// <summary>
    /// Runs on every peer. It spawns the Miss or Hit prefab from Resources at height 2 above the
    /// target's x and z, rotated 90 degrees about x and 180 degrees about y.
    /// </summary>
    [RPC]
    void HitMiss(Vector3 position, bool miss)
    {
        if (miss)
        {
            Instantiate(Resources.Load("Miss"), new Vector3(position.x, 2, position.z), Quaternion.Euler(new Vector3(90, 180, 0)));
        }
        else
        {
            Instantiate(Resources.Load("Hit"), new Vector3(position.x, 2, position.z), Quaternion.Euler(new Vector3(90, 180, 0)));
        }
    }
}
