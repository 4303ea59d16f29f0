/*
 * Shows the chance to hit a lit lamp while the mouse hovers over it, and switches the selected
 * units from their movement grid to their attack grid, undoing both when the mouse leaves. The
 * network role decides the local side: the server acts as PlayerOne and ignores objects tagged
 * PlayerOne, and a client acts as PlayerTwo and ignores PlayerTwo. The lamp's lit state and
 * location come from the LightClass on the parent object. The percentage comes from the TileInfo
 * of the tile named after those coordinates.
 */
using UnityEngine;

public class LightCollide : MonoBehaviour {
    public Texture2D cursorTexture;

    /// <summary>
    /// HitChance child text object; it is looked up in OnMouseEnter and hidden again in
    /// OnMouseExit.
    /// </summary>
    Transform chanceToHit;

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
    }

    void OnMouseEnter() {
        chanceToHit = gameObject.transform.FindChild("HitChance");
        TextMesh textMesh = (TextMesh)chanceToHit.GetComponent("TextMesh");
        int tempAttack = 0;
        // Server branch: the hovered object must not carry the server's own tag and the lamp must
        // be lit; only units of the local side that are selected switch to their attack grid.
        if(Network.peerType == NetworkPeerType.Server && this.tag != "PlayerOne" && (transform.parent.GetComponent<LightClass>().lit)) {
            Cursor.SetCursor(cursorTexture, new Vector2(0, 0), CursorMode.Auto);
            GameObject[] playerUnits;
            if(Network.peerType == NetworkPeerType.Server) {
                playerUnits = GameObject.FindGameObjectsWithTag("PlayerOne");
            } else {
                playerUnits = GameObject.FindGameObjectsWithTag("PlayerTwo");
            }

            foreach(GameObject unit in playerUnits) {
                if(unit.GetComponent<UnitBaseClass>().GetSelected()) {
                    unit.GetComponent<UnitBaseClass>().RemoveMovementGrid();
                    unit.GetComponent<UnitBaseClass>().DisplayAttackGrid();
                }
            }

            int locationX = transform.parent.GetComponent<LightClass>().locationX;
            int locationY = transform.parent.GetComponent<LightClass>().locationY;

            // Tiles are named "row column" from their grid indices, so a lamp at (12,7) looks up
            // the object named "12 7".
            GameObject tile = GameObject.Find(locationX + " " + locationY);
            // The cast to int drops any fraction, so 62.7 would appear as "62%".
            tempAttack = (int)tile.transform.GetChild(0).GetComponent<TileInfo>().attackPercentage;
            string percentage = tempAttack.ToString();
            percentage += "%";
            textMesh.text = percentage;
            chanceToHit.renderer.enabled = true;

        } else if(Network.peerType != NetworkPeerType.Server && this.tag != "PlayerTwo" && (transform.parent.GetComponent<LightClass>().lit)) {
            Cursor.SetCursor(cursorTexture, new Vector2(0, 0), CursorMode.Auto);
            GameObject[] playerUnits;
            if(Network.peerType == NetworkPeerType.Server) {
                playerUnits = GameObject.FindGameObjectsWithTag("PlayerOne");
            } else {
                playerUnits = GameObject.FindGameObjectsWithTag("PlayerTwo");
            }

            foreach(GameObject unit in playerUnits) {
                if(unit.GetComponent<UnitBaseClass>().GetSelected()) {
                    unit.GetComponent<UnitBaseClass>().RemoveMovementGrid();
                    unit.GetComponent<UnitBaseClass>().DisplayAttackGrid();
                }
            }

            int locationX = transform.parent.GetComponent<LightClass>().locationX;
            int locationY = transform.parent.GetComponent<LightClass>().locationY;

            GameObject tile = GameObject.Find(locationX + " " + locationY);
            tempAttack = (int)tile.transform.GetChild(0).GetComponent<TileInfo>().attackPercentage;
            string percentage = tempAttack.ToString();
            percentage += "%";
            textMesh.text = percentage;
            chanceToHit.renderer.enabled = true;
        }
    }

    /// <summary>
    /// Unlike entering, leaving does not check whether the lamp is lit, so any lamp not tagged with
    /// the local side restores the default cursor and the movement grid.
    /// </summary>
    void OnMouseExit() {
        if((Network.peerType == NetworkPeerType.Server && this.tag != "PlayerOne")) {
            // A null texture restores the system cursor.
            Cursor.SetCursor(null, new Vector2(0, 0), CursorMode.Auto);
            GameObject[] playerUnits;
            if(Network.peerType == NetworkPeerType.Server) {
                playerUnits = GameObject.FindGameObjectsWithTag("PlayerOne");
            } else {
                playerUnits = GameObject.FindGameObjectsWithTag("PlayerTwo");
            }

            foreach(GameObject unit in playerUnits) {
                if(unit.GetComponent<UnitBaseClass>().GetSelected()) {
                    unit.GetComponent<UnitBaseClass>().RemoveAttackGrid();
                    unit.GetComponent<UnitBaseClass>().DisplayMovementGrid();
                }
            }
        } else if((Network.peerType != NetworkPeerType.Server && this.tag != "PlayerTwo")) {
            Cursor.SetCursor(null, new Vector2(0, 0), CursorMode.Auto);
            GameObject[] playerUnits;
            if(Network.peerType == NetworkPeerType.Server) {
                playerUnits = GameObject.FindGameObjectsWithTag("PlayerOne");
            } else {
                playerUnits = GameObject.FindGameObjectsWithTag("PlayerTwo");
            }

            foreach(GameObject unit in playerUnits) {
                if(unit.GetComponent<UnitBaseClass>().GetSelected()) {
                    unit.GetComponent<UnitBaseClass>().RemoveAttackGrid();
                    unit.GetComponent<UnitBaseClass>().DisplayMovementGrid();
                }
            }
        }
        // The percentage is hidden on every exit, whichever branch ran; this relies on
        // OnMouseEnter having looked up chanceToHit first.
        chanceToHit.renderer.enabled = false;
    }
}
