/*
 * Makes the attached light flicker by stepping its intensity up 0.2 per frame to a random bright
 * target, then down 0.3 per frame to a random low target. The direction switches only on a frame
 * that reaches a target with enough elapsed time.
 */
using UnityEngine;

public class Flicker : MonoBehaviour {

	
	
	private bool bright;
	private double timer;
	private int brightIntensity;
	private int lowIntensity;
	
	void Start () {
		bright = false;
		timer = 0;
		//Randomize intensity
		brightIntensity = RandomizeBright();
		lowIntensity = RandomizeLow();
	}
	
	
	void Update () {
		timer += Time.deltaTime;
		//Flickering light
		if (bright == true) {
			light.intensity += 0.2f;
			if (light.intensity >= brightIntensity) {
				light.intensity = brightIntensity;
				brightIntensity = RandomizeBright();
				
				timer += Time.deltaTime;
				if (timer >= 0.6f) {
					bright = false;
					timer = 0;
				}
			}
		}
		
		if (bright == false) {
			light.intensity -= 0.3f;
			if (light.intensity <= lowIntensity) {
				light.intensity = lowIntensity;
				lowIntensity = RandomizeLow();
			
				timer += Time.deltaTime;
				if (timer >= 0.4) {
					bright = true;
					timer = 0;
				}
			}
		}
		
	}
	
	
	int RandomizeBright () {
		// The integer range excludes its max, so this yields 4 or 5. Redrawing on a match makes
		// each new target differ from the last, so 4 and 5 alternate.
		int intensity = Random.Range(4, 6);
		if (intensity == brightIntensity) {
			return RandomizeBright();
		} else {
			return intensity;
		}
	}
	
	int RandomizeLow () {
		// Same scheme: 2 or 3, alternating.
		int intensity = Random.Range(2, 4);
		if (intensity == lowIntensity) {
			return RandomizeLow();
		} else {
			return intensity;
		}
	}
}
