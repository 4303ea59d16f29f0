/*
 * Moves the minimap border object to the spot the player clicks on the minimap. Start records the
 * border's height, then puts the border at a fixed start point, one for the server and one for a
 * client. In LateUpdate, a left click inside the minimap camera's screen rectangle is cast as a
 * ray through that camera against layer 10 only. The border then jumps to the hit's x and z at the
 * recorded height.
 */
using UnityEngine;

public class MiniMapCameraMove : MonoBehaviour {

    public Camera minimapCamera;
    public GameObject miniMapBorder;
    private Vector3 startingPosPlayerOne = new Vector3(60.1f, 21.9f, 14);
    private Vector3 startingPosPlayerTwo = new Vector3(-6.5f, 21.9f, 84.5f);
    const int RANGE_OF_CAMERA = 25;

    private float mainCameraYPos;

    private Texture2D borderTexture;
	// Use this for initialization
	void Start () {
        // The height is read before the start point is applied, so the border keeps its scene
        // height rather than 21.9.
        mainCameraYPos = miniMapBorder.transform.position.y;
        if (Network.peerType == NetworkPeerType.Server)
        {
            miniMapBorder.transform.position = startingPosPlayerOne;
        }
        else
        {
            miniMapBorder.transform.position = startingPosPlayerTwo;
        }
	}
	
	// Update is called once per frame
	void Update () {
	}

    void LateUpdate()
    {
        // Mouse-down is read once every frame, so each click is handled once.
        if (Input.GetMouseButtonDown(0))
        {
            // pixelRect and mousePosition are both in screen pixels from the bottom-left, so they
            // can be compared directly.
            if (minimapCamera.pixelRect.Contains(Input.mousePosition))
            {
                LayerMask layer = 1<<10; //Get the PlayingField layer
                Ray ray = minimapCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer))
                {
                    miniMapBorder.transform.position = new Vector3(hit.point.x, mainCameraYPos, hit.point.z);
                    Debug.Log("MM Pos: " + miniMapBorder.transform.position.ToString());
                }
            }
        }
        
    }

    void OnGUI()
    {
        
    }
}
