/*
 * Builds the networked hex map from a text layout: each of the first gridWidth characters of the
 * first gridLength lines of SmallMapV3.txt becomes one tile. Some characters also spawn a base,
 * survivor or building, or attach an existing lamp to that cell. SpawnMap reads the file once,
 * then walks rows k and columns h, resetting the template tile's TileInfo, applying the cell's
 * rules, network-instantiating the tile and passing its final stats to ChangeStats. Rows are
 * staggered and h is shifted per row so cells get axial coordinates. FixedUpdate polls until the
 * last grid slot is filled, then IsFinished reports true.
 */
using UnityEngine;
using System;
using System.IO;

public class MapGeneration : MonoBehaviour {
    /* 
    ******   HEXAGON CONTROLLER  ********
    Must have ability to spawn in a hexagon array
    */
    public GameObject tile;
    private static int gridLength = Config.MAP_GENERATION.GRID_LENGTH;
    private static int gridWidth = Config.MAP_GENERATION.GRID_WIDTH;
    public bool hex = true;
    /// <summary>
    /// Columns get gridLength/2 extra slots because h is offset by zero, which is at most
    /// gridLength/2, so the largest column index, gridWidth + gridLength/2 - 1, still fits.
    /// </summary>
    public GameObject[,] hexGridV2 = new GameObject[gridLength, gridWidth+gridLength/2];
    private float size = Config.MAP_GENERATION.SIZE;
    private float SQRT_TEMP = Mathf.Sqrt(3);
    /// <summary>
    /// With sqrt(0.5), (0, √0.5, 0, √0.5) is a unit quaternion, a quarter turn about the vertical
    /// axis.
    /// </summary>
    private float SQRT_ROTATION = Mathf.Sqrt(.5f);
    private bool finishedMap;

    public bool IsFinished() {
        return finishedMap;
    }

    public int GetWidth() {
        return gridWidth;
    }

    public int GetLength() {
        return gridLength;
    }

    public void SpawnMap() {
        float tempHigh = 0f;
        float tempLow = 0f;
        // zero is the current row's column offset; it starts at gridLength/2 and drops by one on
        // each odd row, so with 20 rows it is 10 for row 0, 9 for rows 1–2 and 8 for rows 3–4.
        int zero = gridLength / 2;
        // walk carries over between cells; each cell's wall test sets it before ChangeStats reads
        // it.
        bool walk = true;
        // Random items come from the engine's own random state, so layouts vary per run.

        StreamReader sr = new StreamReader("SmallMapV3.txt");
        // The file must hold at least gridLength lines of gridWidth characters; reading stops
        // early at end of file and leaves the rest of the array null.
        string[] lines = new string[gridLength];
        for(int i = 0; i < gridLength; i++) {
            lines[i] = sr.ReadLine();
            if(lines[i] == null) {
                break;
            }
        }
        sr.Close();

        for(int k = 0; k < gridLength; k++) {
            // Even rows are shifted along z by (size + size/2)/2, which is 0.75·size; with size 2
            // that is 1.5, half the 3.0 spacing between columns, which staggers neighbouring rows.
            if(k % 2 == 0) {
                tempLow = 1.0f * ((size + size / 2) / 2);
            } else {
                tempLow = 0;
            }
            if(k % 2 == 1 && k != 0) {
                zero = zero - 1;
            }

            // h covers gridWidth columns starting at zero, and h - zero is the character's
            // position within this row's line.
            for(int h = zero; h < gridWidth + zero; h++) {
                bool lampFound = false;
                char cell = lines[k][h-zero];
                bool playerOneBase = false;
                bool playerTwoBase = false;
                
                // gridTile is the template object itself; its name, layer and TileInfo are
                // rewritten for every cell just before the tile is instantiated at the end of the
                // loop body.
                GameObject gridTile = tile;
                gridTile.name = k + " " + h;
                gridTile.layer = 8;
                gridTile.transform.FindChild("HexTile").GetComponent<TileInfo>().w = k;
                gridTile.transform.FindChild("HexTile").GetComponent<TileInfo>().h = h;
                gridTile.transform.FindChild("HexTile").GetComponent<TileInfo>().x = tempHigh + (k * (0.75f * size));
                // Position: x = tempHigh (always 0) + k·0.75·size and z = tempLow + (h -
                // zero)·1.5·size; with size 2, k = 2 and h - zero = 3 this gives x 3 and z 1.5 + 9
                // = 10.5.
                gridTile.transform.FindChild("HexTile").GetComponent<TileInfo>().y = tempLow + ((h - zero) * (size + size / 2));
                gridTile.transform.FindChild("HexTile").GetComponent<TileInfo>().visible = false;
                gridTile.transform.FindChild("HexTile").GetComponent<TileInfo>().attack = false;
                gridTile.transform.FindChild("HexTile").GetComponent<TileInfo>().movement = false;
                gridTile.transform.FindChild("HexTile").GetComponent<TileInfo>().playerOneBaseTile = false;
                gridTile.transform.FindChild("HexTile").GetComponent<TileInfo>().playerTwoBaseTile = false;
                gridTile.transform.FindChild("HexTile").GetComponent<TileInfo>().movementAway = 0;
                gridTile.transform.FindChild("HexTile").GetComponent<TileInfo>().attackPercentage = 0;

                // Wall cells 'x' and lamp cells 'l' become inactive, non-walkable tiles.
                if(cell == 'x' || cell == 'l') {
                    gridTile.transform.FindChild("HexTile").GetComponent<TileInfo>().activeTile = false;
                    walk = false;
                    //Create Tile Inaccessible Wall
                } else if (cell != 'b' || cell != 'o') {
                    gridTile.transform.FindChild("HexTile").GetComponent<TileInfo>().activeTile = true;
                    walk = true;
                    // Range(0, 1000) returns 0–999, so values below 5 give a 0.5% chance of a
                    // random survivor on each active tile.
                    if(UnityEngine.Random.Range(0, 1000) < 5) {
                        GameObject survivor = (GameObject)Network.Instantiate(Resources.Load("Survivor"), new Vector3(tempHigh + (k * (0.75f * size)), 0, tempLow + ((h - zero) * (size + size / 2))), new Quaternion(0, 1, 0, 0), 0);
                        survivor.GetComponent<SurvivorScript>().NetworkUpdateLocation(k, h);
                    }
                }

                if(cell == '1') {
                    //Player Base 1
                    gridTile.transform.FindChild("HexTile").GetComponent<TileInfo>().playerOneBaseTile = true;
                    playerOneBase = true;
                    GameObject temp = (GameObject)Network.Instantiate(Resources.Load("Base"), new Vector3(tempHigh + (k * (0.75f * size)), 0, tempLow + ((h - zero) * (size + size / 2))), new Quaternion(0, 1, 0, 0), 0);
                    // cell - 48 turns the digit character into its number, '1' into 1 and '2' into
                    // 2, which is passed as the team.
                    temp.GetComponent<HomeBaseScript>().SetTeam(cell - 48, k, h);
                } else if (cell == '2') {
                    //Player Base 2
                    gridTile.transform.FindChild("HexTile").GetComponent<TileInfo>().playerTwoBaseTile = true;
                    playerTwoBase = true;
                    GameObject temp = (GameObject)Network.Instantiate(Resources.Load("Base"), new Vector3(tempHigh + (k * (0.75f * size)), 0, tempLow + ((h - zero) * (size + size / 2))), new Quaternion(0, 1, 0, 0), 0);
                    temp.GetComponent<HomeBaseScript>().SetTeam(cell - 48, k, h);
                } else if (cell == 'b') {
                    gridTile.transform.FindChild("HexTile").GetComponent<TileInfo>().playerOneBaseTile = true;
                    playerOneBase = true;
                } else if (cell == 'o') {
                    gridTile.transform.FindChild("HexTile").GetComponent<TileInfo>().playerTwoBaseTile = true;
                    playerTwoBase = true;
                } else if (cell == 'l') {
                    // Searches the lamps already in the scene for one whose stored location equals
                    // this cell; exceptions from objects without a LightClass are swallowed so the
                    // search goes on.
                    GameObject[] lights;
                    GameObject light2 = null;
                    lights = GameObject.FindGameObjectsWithTag("Light");
                    foreach (GameObject light in lights) {
                        try {
                            if (light.GetComponent<LightClass>().locationX == k && light.GetComponent<LightClass>().locationY == h) {
                                light2 = light;
                                break;
                            }
                        }
                        catch {

                        }
                    }

                    if (light2 != null) {
                        try {
                            light2.GetComponent<LightClass>().SetLocation(k, h);
                            lampFound = true;
                        }
                        catch {

                        }
                    }
                } else if (cell == 'r') {
                    GameObject survivor = (GameObject)Network.Instantiate(Resources.Load("Survivor"), new Vector3(tempHigh + (k * (0.75f * size)), 0, tempLow + ((h - zero) * (size + size / 2))), new Quaternion(0, 1, 0, 0), 0);
                    survivor.GetComponent<SurvivorScript>().NetworkUpdateLocation(k, h);
                } else if (cell == 'n' || cell == 's' || cell == 'e' || cell == 'w') {
                    // Range(0, 100) returns 0–99: 0–25 gives Apartment (26%), 26–75 WarHome (50%)
                    // and 76–99 FlatRoof (24%).
                    int randomNum = UnityEngine.Random.Range(0, 100);
                    string type = String.Empty;
                    if(randomNum <= 25) {
                        type = "Apartment";
                    } else if (randomNum <= 75) {
                        type = "WarHome";
                    } else {
                        type = "FlatRoof";
                    }
                    // The letter sets the facing: 'n' is a half turn about Y, 's' is no rotation
                    // and 'e' is a quarter turn.
                    switch (cell) {
                        case 'n':
                            GameObject building = (GameObject)Network.Instantiate(Resources.Load("Building/" + type), new Vector3(tempHigh + (k * (0.75f * size)), 0, tempLow + ((h - zero) * (size + size / 2))), new Quaternion(0, 1, 0, 0), 0);
                            break;
                        case 's':
                            GameObject building2 = (GameObject)Network.Instantiate(Resources.Load("Building/" + type), new Vector3(tempHigh + (k * (0.75f * size)), 0, tempLow + ((h - zero) * (size + size / 2))), new Quaternion(0, 0, 0, 1), 0);
                            break;
                        case 'e':
                            GameObject building3 = (GameObject)Network.Instantiate(Resources.Load("Building/" + type), new Vector3(tempHigh + (k * (0.75f * size)), 0, tempLow + ((h - zero) * (size + size / 2))), new Quaternion(0, SQRT_ROTATION, 0, SQRT_ROTATION), 0);
                            break;
                        case 'w':
                            GameObject building4 = (GameObject)Network.Instantiate(Resources.Load("Building/" + type), new Vector3(tempHigh + (k * (0.75f * size)), 0, tempLow + ((h - zero) * (size + size / 2))), new Quaternion(0, -SQRT_ROTATION, 0, -SQRT_ROTATION), 0);
                            break;
                        default:
                            break;
                    }
                } else if (cell == 'N' || cell == 'S' || cell == 'E' || cell == 'W') {
                    // Large buildings: 0–33 gives Grocery (34%), 34–66 JunkYard (33%) and 67–99
                    // QMart (33%).
                    int randomNum = UnityEngine.Random.Range(0, 100);
                    string type = String.Empty;
                    if(randomNum <= 33) {
                        type = "Grocery";
                    } else if (randomNum <= 66) {
                        type = "JunkYard";
                    } else {
                        type = "QMart";
                    }
                    GameObject building;
                    switch(cell) {
                        case 'N':
                            building = (GameObject)Network.Instantiate(Resources.Load("BigBuilding/" + type), new Vector3(tempHigh + (k * (0.75f * size)), 0, tempLow + ((h - zero) * (size + size / 2))), new Quaternion(0, 1, 0, 0), 0);
                            break;
                        case 'S':
                            building = (GameObject)Network.Instantiate(Resources.Load("BigBuilding/" + type), new Vector3(tempHigh + (k * (0.75f * size)), 0, tempLow + ((h - zero) * (size + size / 2))), new Quaternion(0, 0, 0, 1), 0);
                            break;
                        case 'E':
                            building = (GameObject)Network.Instantiate(Resources.Load("BigBuilding/" + type), new Vector3(tempHigh + (k * (0.75f * size)), 0, tempLow + ((h - zero) * (size + size / 2))), new Quaternion(0, SQRT_ROTATION, 0, SQRT_ROTATION), 0);
                            break;
                        case 'W':
                            building = (GameObject)Network.Instantiate(Resources.Load("BigBuilding/" + type), new Vector3(tempHigh + (k * (0.75f * size)), 0, tempLow + ((h - zero) * (size + size / 2))), new Quaternion(0, -SQRT_ROTATION, 0, -SQRT_ROTATION), 0);
                            break;
                        default:
                            break;
                    }
                }

                // Tiles are raised to y 0.5, while bases, survivors and buildings are placed at y
                // 0.
                GameObject inst = (GameObject)Network.Instantiate(gridTile, new Vector3(tempHigh + (k * (0.75f * size)), .5f, tempLow + ((h - zero) * (size + size / 2))), Quaternion.identity, 0);
                (inst.transform.FindChild("HexTile").GetComponent<TileInfo>()).ChangeStats(k, h, tempLow, lampFound, walk, zero, playerOneBase, playerTwoBase);
            }
        }
    }

    // Update is called once per frame
    void Update () {

    }

    void FixedUpdate() {
        // The map counts as finished once the last row and column slot is filled and an object
        // with that name exists; after that the check stops, and a failed lookup is retried on the
        // next physics step.
        if(!finishedMap && hexGridV2[gridLength-1, gridWidth-1] != null) {
            try {
                GameObject checker = GameObject.Find((gridLength - 1) + " " + (gridWidth-1));
                if(checker != null) {
                    finishedMap = true;
                }
            } catch {

            }
        }
    }
}
