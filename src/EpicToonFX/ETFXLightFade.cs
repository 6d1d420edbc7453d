/*
 * Dims this object's Light linearly to zero over life seconds, then optionally removes the Light
 * component.
 */
using UnityEngine;
namespace EpicToonFX
{
public class ETFXLightFade : MonoBehaviour
{
	private Light li;
	private float initIntensity;
	[HeaderAttribute("Seconds to dim the light")]
	public float life = 0.2f;
	public bool killAfterLife = true;

	void Start ()
	{
		if (gameObject.GetComponent<Light>())
		{
			li = gameObject.GetComponent<Light>();
			initIntensity = li.intensity;
		} else {
			print ("No light object found on " + gameObject.name);
		}
	}

	void Update ()
	{
		if (gameObject.GetComponent<Light>())
		{
			// With life 0.2, each frame subtracts initIntensity times deltaTime divided by 0.2, so
			// the total reaches zero after about 0.2 seconds.
			li.intensity -= initIntensity * (Time.deltaTime / life);
			if (killAfterLife && li.intensity <= 0)
			{
				Destroy (gameObject.GetComponent<Light>());
			}
		}
	}
}
}
