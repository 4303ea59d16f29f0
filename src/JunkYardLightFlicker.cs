/*
 * Makes the lights flicker at random. After a wait of 3 to 14 whole seconds, it toggles every
 * child light off and on at a random interval of 100 to 199 milliseconds. A burst lasts 2 to 6
 * switch-offs, and then the wait starts again.
 */
using UnityEngine;

public class JunkYardLightFlicker : MonoBehaviour
{
    private float timerBetweenFlickers;
    private float flickerTimer;
    private float timer;
    private bool flickering;
    private int flickerCount;

    // Use this for initialization
    void Start()
    {
        timerBetweenFlickers = Random.Range(3, 15);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (flickering)
        {
            // flickerTimer is in milliseconds, hence the division by 1000; a value of 150 gives a
            // 0.15 second interval.
            if (timer > flickerTimer / 1000)
            {
                timer = 0;
                // The first child's light stands for all of them, so the object needs at least one
                // child, and each child needs a Light.
                if (transform.GetChild(0).light.enabled)
                {
                    foreach (Transform child in transform)
                    {
                        child.GetComponent<Light>().enabled = false;
                    }
                    flickerCount--;
                    if (flickerCount == 0)
                    {
                        flickering = false;
                        timerBetweenFlickers = Random.Range(3, 15);
                        timer = 0;
                    }
                }
                else
                {
                    foreach (Transform child in transform)
                    {
                        child.GetComponent<Light>().enabled = true;
                    }
                }
            }

        }
        else
        {
            if (timer > timerBetweenFlickers)
            {
                flickering = true;
                // The int overload of Random.Range excludes its maximum, so this yields 2 to 6.
                // The interval likewise ranges from 100 to 199, and the wait in Start from 3 to
                // 14.
                flickerCount = Random.Range(2, 7);
                flickerTimer = Random.Range(100, 200);
                timer = 0;
            }
        }
    }
}
