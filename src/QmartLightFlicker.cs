/*
 * Makes a light and the light on its first child flicker in bursts. It waits 3 to 14 whole
 * seconds, then toggles both lights every 100 to 199 milliseconds until they have gone off
 * flickerCount times.
 */
using UnityEngine;

public class QmartLightFlicker : MonoBehaviour {
	
	private float timerBetweenFlickers = 0.0f;
	private float flickerTimer = 0.0f;
	private float timer = 0.0f;
	private bool flickering = false;
	private int flickerCount = 0;
	// Use this for initialization
	void Start () {
		timerBetweenFlickers = Random.Range(3, 15);
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if(flickering)
		{
			if(timer > (flickerTimer/1000.0f))
			{
				timer = 0.0f;
				if(light.enabled)
				{
					light.enabled = false;
					transform.GetChild(0).GetComponent<Light>().enabled = false;
					flickerCount --;
					// With a count of 2 the lights go off, on, off, then stay off until the next
					// burst, whose first toggle turns them back on.
					if(flickerCount == 0)
					{
						flickering = false;
						timerBetweenFlickers = Random.Range(3, 15);
						timer = 0.0f;
					}
				}
				else
				{
					light.enabled = true;
					transform.GetChild(0).GetComponent<Light>().enabled = true;
				}
			}
		}
		else if (timer > timerBetweenFlickers)
		{
			flickering = true;
			flickerCount = Random.Range(2, 7);
			flickerTimer = Random.Range(100, 200);
			timer = 0.0f;
		}
	}
}
