/*
 * Tracks whether a home base is being taken. Every physics step it counts own and enemy units
 * within 13.5 units of the base, and while only enemies are inside it runs a countdown.
 * CycleScript calls BaseTick once per cycle; BaseTick lowers victoryTimer while the countdown runs
 * and marks the base fallen when it reaches zero. The base's side comes from its tag, which is set
 * on every peer through a buffered RPC.
 */
using UnityEngine;

public class HomeBaseScript : MonoBehaviour
{

    /// <summary>
    /// Ticks left before the base falls. It is reset to VICTORY_TIMER whenever the base is not
    /// under threat.
    /// </summary>
    private int victoryTimer = Config.HOME_BASE.VICTORY_TIMER;
    public bool fallen = false;
    /// <summary>
    /// Seconds shown for the countdown. The value 15 matches 5 ticks of 3 seconds.
    /// </summary>
    private float counterTimer = 15;
    public bool timeStarted = false;
    private int allyInBase = 0;
    public int enemyInBase = 0;

    //For summoning of the base
    public int locationX;
    public int locationY;

    public bool isDying()
    {
        return timeStarted;
    }

    public float GetTimeRemaining()
    {
        return counterTimer;
    }

    void Start()
    {

    }

    void OnDrawGizmos()
    {

        // Draws the same 13.5 radius that FixedUpdate uses when counting units.
        Gizmos.DrawWireSphere(transform.position, 13.5f);
    }

    void FixedUpdate()
    {
        allyInBase = 0;
        enemyInBase = 0;
        GameObject[] ally, enemy;

        // Any tag other than PlayerOneBase, including an unset one, makes PlayerTwo the own side.
        if (tag == "PlayerOneBase")
        {
            ally = GameObject.FindGameObjectsWithTag("PlayerOne");
            enemy = GameObject.FindGameObjectsWithTag("PlayerTwo");
        }
        else
        {
            ally = GameObject.FindGameObjectsWithTag("PlayerTwo");
            enemy = GameObject.FindGameObjectsWithTag("PlayerOne");
        }
        //Foreach ally, find out how many units are in home base.
        if (ally.Length > 0)
        {
            foreach (GameObject a in ally)
            {
                if (Mathf.Abs(Vector3.Distance(a.transform.position, transform.position)) < 13.5f)
                {
                    allyInBase++;
                }
            }
        }

        if (enemy.Length > 0)
        {
            foreach (GameObject e in enemy)
            {
                if (Mathf.Abs(Vector3.Distance(e.transform.position, transform.position)) < 13.5f)
                {
                    enemyInBase++;
                }
            }
        }

        // In FixedUpdate, Time.deltaTime gives the fixed step, so counterTimer falls in seconds.
        // An own unit coming back in range, or no enemy being inside, resets it to 15.
        if (allyInBase == 0 && enemyInBase != 0)
        {
            timeStarted = true;
            counterTimer -= Time.deltaTime;
        }
        else
        {
            timeStarted = false;
            counterTimer = 15;
        }

    }

    public void SetTeam(int team, int tempX, int tempY)
    {
        // AllBuffered runs NetworkSetTeam on every peer, including peers that join later.
        networkView.RPC("NetworkSetTeam", RPCMode.AllBuffered, team, tempX, tempY);
    }
    [RPC]
    void NetworkSetTeam(int team, int tempX, int tempY)
    {
        // Only 1 and 2 change the tag. Other values keep the old tag but still set the location.
        if (team == 1)
            tag = "PlayerOneBase";
        else if (team == 2)
            tag = "PlayerTwoBase";

        locationX = tempX;
        locationY = tempY;
    }
    public void CycleTick()
    {
        if (enemyInBase != 0 && allyInBase == 0)
        {
            victoryTimer--;
            // Remaining ticks times the tick length; for example, 4 left gives 12 seconds.
            counterTimer = victoryTimer * Config.CYCLE.SECONDS_PER_TICK;
        }
        else
        {
            victoryTimer = Config.HOME_BASE.VICTORY_TIMER;
            counterTimer = 15;
        }

        // Once fallen is set, nothing in this class sets it back to false.
        if (victoryTimer == 0)
        {
            fallen = true;
        }
    }

    public void BaseTick()
    {
        // timeStarted comes from FixedUpdate, so the decrement happens only if the last physics
        // step found enemies and no own units.
        if (timeStarted)
        {
            victoryTimer--;
            if (victoryTimer == 0)
            {
                fallen = true;
            }
        }
        else
        {
            victoryTimer = Config.HOME_BASE.VICTORY_TIMER;
            counterTimer = 15;
        }

    }

    public bool BaseDestroyed()
    {
        return fallen;
    }
}
