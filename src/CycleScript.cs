/*
 * Drives the game cycle. Every SECONDS_PER_TICK seconds it ticks the local side's units, then
 * every object tagged BigBuilding, then both home bases.
 */
using UnityEngine;

public class CycleScript : MonoBehaviour
{
    private const float SECONDSPERTICK = Config.CYCLE.SECONDS_PER_TICK;
    float timer;

    private void Start()
    {

    }

    private void Update()
    {
        timer += Time.deltaTime;

        // After a tick the timer is reset to 0 rather than reduced by 3. The time past the
        // threshold is dropped, so ticks run slightly longer than 3 seconds.
        if (timer > SECONDSPERTICK)
        {
            timer = 0;

            GameObject[] units;

            if (Network.peerType == NetworkPeerType.Server) //1==server for WW
                units = GameObject.FindGameObjectsWithTag("PlayerOne");
            else
                units = GameObject.FindGameObjectsWithTag("PlayerTwo");

            foreach (GameObject u in units)
                if (u != null)
                    u.GetComponent<UnitBaseClass>().CycleTick();

            units = null;

            try
            {
                // FindGameObjectsWithTag throws when a tag is not defined, and the catch then
                // skips the buildings.
                units = GameObject.FindGameObjectsWithTag("BigBuilding");
            }
            catch
            {
            }
            if (units != null)
            {
                foreach (GameObject u in units)
                    u.GetComponent<BigBuilding>().CycleTickBonus();
            }

            units = null;
            
            try
            {
                units = GameObject.FindGameObjectsWithTag("PlayerOneBase");
                // If PlayerOneBase has no object, units[0] throws, and the catch skips PlayerTwo's
                // BaseTick as well.
                units[0].GetComponent<HomeBaseScript>().BaseTick();
                units = GameObject.FindGameObjectsWithTag("PlayerTwoBase");
                units[0].GetComponent<HomeBaseScript>().BaseTick();
            }catch{
                
            }
        }
    }
}
