/*
 * Tracks one lamp on the hex map through its broken, fixed, lit and destroyed states, and keeps
 * those states the same on every peer. Each public request method only sends a buffered RPC, and
 * the matching [RPC] handler makes the actual change to flags, child Light, collider radius and
 * map visibility. A lamp must be fixed before it can be lit, and once lit the per-frame countdown
 * switches it off again. VisibilitySwitch marks tiles around the lamp visible or hidden by tracing
 * lines outward from it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LightClass : MonoBehaviour {
    #region Variables
    public bool destroyed;
    public bool lit;
    public bool setup;
    public float lightTimer;
    /// <summary>
    /// Axial hex coordinates of the lamp's tile, written through the SetLocation RPC and read by
    /// VisibilitySwitch and by LightCollide's hit-chance lookup.
    /// </summary>
    public int locationX;
    public int locationY;
    /// <summary>
    /// Lamps start broken; NetworkFixLight is the only place that clears this, and NetworkLightLamp
    /// refuses to light while it is set.
    /// </summary>
    public bool broken = true;
    public string player = string.Empty;

    private int lightMaxTime = 15;
    public int sightRange = Config.LIGHT.SIGHT_RANGE;
    #endregion

    // Update is called once per frame
    void Update() {
        if (lit) {
            lightTimer -= Time.deltaTime;
            // When the countdown reaches zero, 15 seconds after lighting with lightMaxTime at 15,
            // the lamp asks every peer to switch it off.
            if(lightTimer <= 0) {
                TurnOffLamp();
            }
        }
    }

    #region Assign Network Calls
    public void FixLight(string playerTag) {
        // AllBuffered runs the handler on every peer including this one and keeps the call so
        // peers connecting later replay it, which brings late joiners' lamps to the same state.
        networkView.RPC("NetworkFixLight", RPCMode.AllBuffered, playerTag);
    }

    public void SetLocation(int tempX, int tempY) {
        networkView.RPC("NetworkSetLocation", RPCMode.AllBuffered, tempX, tempY);
    }

    public void LightLamp() {
        networkView.RPC("NetworkLightLamp", RPCMode.AllBuffered);
    }

    public void TurnOffLamp() {
        networkView.RPC("NetworkTurnOffLamp", RPCMode.AllBuffered);
    }

    public void DestroyLamp() {
        networkView.RPC("NetworkDestroyLamp", RPCMode.AllBuffered);
    }
    #endregion
    #region Network Calls
    [RPC]
    void NetworkSetLocation(int tempX, int tempY) {
        locationX = tempX;
        locationY = tempY;
    }

    [RPC]
    void NetworkFixLight(string playerTag) {
        player = playerTag;
        setup = true;
        broken = false;
        // A fixed lamp gets a wide collider of radius 6; lighting it or turning it off sets the
        // radius back to 1.5.
        collider.GetComponent<CapsuleCollider>().radius = 6;
    }

    [RPC]
    void NetworkLightLamp() {
        // All four conditions must hold, so a repeat call on a lamp that is already lit does
        // nothing and does not restart its timer.
        if(!lit && !destroyed && !broken && setup) {
            lit = true;
            lightTimer = lightMaxTime;
            transform.GetComponentInChildren<Light>().enabled = true;
            collider.GetComponent<CapsuleCollider>().radius = 1.5f;
            Instantiate(Resources.Load("Ping"), new Vector3(transform.position.x, 14, transform.position.z), new Quaternion(0, 0, 0, 0));
            GameObject.Find("MapGenerator").GetComponent<SightClass>().GatherVisibility();
        }
    }

    [RPC]
    void NetworkTurnOffLamp() {
        if(lit && !destroyed && !broken) {
            lit = false;
            transform.GetComponentInChildren<Light>().enabled = false;
            // Clearing setup means a lamp that has burned out must be fixed again before
            // NetworkLightLamp will accept it, while broken stays false.
            setup = false;
            collider.GetComponent<CapsuleCollider>().radius = 1.5f;
            GameObject.Find("MapGenerator").GetComponent<SightClass>().GatherVisibility();
        }
    }

    [RPC]
    void NetworkDestroyLamp() {
        // A lamp that is lit or fixed is first sent the off request and loses its collider; a lamp
        // in neither state is only flagged as destroyed and keeps its collider.
        if(lit || setup) {
            TurnOffLamp();
            destroyed = true;
            collider.enabled = false;
        } else {
            destroyed = true;
        }
    }
    #endregion

    /// <summary>
    /// Builds the 48 hexes at distance 8 around the lamp, then walks a straight line from the lamp
    /// to each one, setting visible to tempLit on every tile passed.
    /// </summary>
    void VisibilitySwitch(bool tempLit) {
        MapGeneration mapGenerator = GameObject.Find("MapGenerator").GetComponent<MapGeneration>();
        GameObject[,] hexGrid = mapGenerator.hexGridV2;
        List<Point> ring = new List<Point>();

        const int radius = 8;
        // The ring starts at (locationX+8, locationY) and each of the six sides takes 8 axial
        // steps; from (10,10) side 0 ends at (10,18), side 1 at (2,18), and side 5 closes back at
        // (18,10).
        int xValue = locationX + radius;
        int yValue = locationY;

        for(int i = 0; i < 6; i++) {
            for(int j = 0; j < radius; j++) {
                switch(i) {
                    case 0:
                        xValue -= 1; yValue += 1;
                        Point newPoint0; newPoint0.x = xValue; newPoint0.y = yValue;
                        ring.Add(newPoint0);
                        break;
                    case 1:
                        xValue -= 1;
                        Point newPoint1; newPoint1.x = xValue; newPoint1.y = yValue;
                        ring.Add(newPoint1);
                        break;
                    case 2:
                        yValue -= 1;
                        Point newPoint2; newPoint2.x = xValue; newPoint2.y = yValue;
                        ring.Add(newPoint2);
                        break;
                    case 3:
                        xValue += 1; yValue -= 1;
                        Point newPoint3; newPoint3.x = xValue; newPoint3.y = yValue;
                        ring.Add(newPoint3);
                        break;
                    case 4:
                        xValue += 1;
                        Point newPoint4; newPoint4.x = xValue; newPoint4.y = yValue;
                        ring.Add(newPoint4);
                        break;
                    case 5:
                        yValue += 1;
                        Point newPoint5; newPoint5.x = xValue; newPoint5.y = yValue;
                        ring.Add(newPoint5);
                        break;
                    default:
                        break;
                }
            }
        }

        int aValue = locationX;
        int bValue = locationY;
        int cValue = -aValue - bValue;

        for(int i = 0; i < ring.Count; i++) {
            int targetX = ring[i].x;
            int targetY = ring[i].y;
            int targetZ = -targetX - targetY;
            // Cube coordinates, with z = -x-y, make the hex distance half the sum of the three
            // absolute differences; from (10,10) to (18,10) z goes from -20 to -28, giving
            // (8+0+8)/2 = 8 steps.
            float pointStep = (Math.Abs(aValue - targetX) + Math.Abs(cValue - targetZ) + Math.Abs(bValue - targetY)) / 2f;
            // j runs inclusively from the lamp's own tile to the ring tile, and each step
            // interpolates and rounds; at j=4 in the example the point is (14,10).
            for(int j = 0; j <= pointStep; j++) {
                try {
                    GameObject tempTile = hexGrid[(int)Math.Round(
                                  (aValue * (1 - j / pointStep)) + (targetX * j / pointStep)),
                                  (int)Math.Round((bValue * (1 - j / pointStep)) + (targetY * j / pointStep))
                              ];
                    if(tempTile != null) {
                        if(tempTile.transform.GetChild(0).GetComponent<TileInfo>().activeTile) {
                            if(tempLit) {
                                tempTile.transform.GetChild(0).transform.GetComponent<TileInfo>().visible = true;
                            } else {
                                tempTile.transform.GetChild(0).transform.GetComponent<TileInfo>().visible = false;
                            }
                        } else {
                            // An inactive tile ends this line, so tiles behind it keep their
                            // current visibility.
                            break;
                        }
                    }
                } catch {
                    // A ring point past the grid edge throws on indexing, and the catch ends only
                    // this line; the other lines still run.
                    break;
                }
            }
        }
    }

    struct Point {
        public int x;
        public int y;
    }
}
