/*
 * Scales a unit's Health and Stamina child bars each frame to the fraction left of its
 * UnitBaseClass values. It also switches the bars' renderers by the unit's tag and by whether this
 * peer is the network server. Start must run first: it finds both children and takes the stamina
 * bar's starting x scale as the full width for both bars. OnMouseExit hides the other side's
 * health bar, which is PlayerTwo on the server and PlayerOne on a client. ChangeRender shows both
 * bars for this peer's own side and only health for the other side.
 */
using UnityEngine;

public class HealthBars : MonoBehaviour {

    private Transform healthBar;
    private Transform staminaBar;
    private GameObject tribeMember;
    private GameObject otherUnit;
    private bool server;
    private bool isMouseOver;
    private float fullScale;
	// Use this for initialization
	void Start () {
        staminaBar = gameObject.transform.FindChild("Stamina");
        healthBar = gameObject.transform.FindChild("Health");
        fullScale = staminaBar.localScale.x;
        tribeMember = gameObject;
        // The server flag is read once here and never refreshed.
        if (Network.peerType == NetworkPeerType.Server)
        {
            server = true;
        }
        else
        {
            server = false;
        }
	}
	
	// Update is called once per frame
    void Update()
    {
        // Any exception, such as a null reference when UnitBaseClass is missing, is swallowed, and
        // the bars keep their last scale.
        try
        {
            float curScale = tribeMember.GetComponent<UnitBaseClass>().GetCurrentStamina();
            float totalScale = tribeMember.GetComponent<UnitBaseClass>().GetTotalStamina();
            // Example: 30 of 60 stamina with a full width of 2 gives an x scale of 1. A total of 0
            // gives infinity or NaN, not an exception, because this is float division.
            float scaler = curScale / totalScale;
            staminaBar.localScale = new Vector3(fullScale * scaler, staminaBar.localScale.y, staminaBar.localScale.z);

            curScale = tribeMember.GetComponent<UnitBaseClass>().GetCurrentHealth();
            totalScale = tribeMember.GetComponent<UnitBaseClass>().GetTotalHealth();
            scaler = curScale / totalScale;
            healthBar.localScale = new Vector3(fullScale * scaler, healthBar.localScale.y, healthBar.localScale.z);

        }
        catch
        {
        }
    }

    void OnMouseOver()
    {
        // The health bar is looked up again on every hover, replacing the one found in Start.
        healthBar = gameObject.transform.FindChild("Health");
        isMouseOver = true;
    }

    void OnMouseExit()
    {
        isMouseOver = false;
        if (server)
        {
            if (gameObject.transform.tag == "PlayerTwo")
            {
                healthBar.renderer.enabled = false;
            }
        }
        else
        {
            if (gameObject.transform.tag == "PlayerOne")
            {
                healthBar.renderer.enabled = false;
            }
        }
    }

    /// <summary>
    /// This only ever enables renderers. Hiding happens in OnMouseExit, and only for the health
    /// bar.
    /// </summary>
    void ChangeRender()
    {
        if (server)
        {
            if (gameObject.transform.tag == "PlayerOne")
            {
                healthBar.renderer.enabled = true;
                staminaBar.renderer.enabled = true;
            }
            else if (gameObject.transform.tag == "PlayerTwo")
            {
                healthBar.renderer.enabled = true;
            }
        }
        else
        {
            if (gameObject.transform.tag == "PlayerTwo")
            {
                healthBar.renderer.enabled = true;
                staminaBar.renderer.enabled = true;
            }
            else if (gameObject.transform.tag == "PlayerOne")
            {
                healthBar.renderer.enabled = true;
            }
        }
    }
}
