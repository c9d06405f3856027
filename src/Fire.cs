/*
 * Animates a flame. Awake starts it at zero size with no light. ScaleUp grows it by 2 units per
 * second, with the light range rising 10 per second, until scale x reaches 2, about one second.
 * SineDance then pulses the scale between 1.6 and 2.4 and the light range between 6 and 14
 * indefinitely. Update resets the world rotation each frame, so the flame stays upright even when
 * parented to a turning object.
 */
using UnityEngine;
using System.Collections;

public class Fire : MonoBehaviour 
{
	private const float normalScale = 2.0f;
	private const float lightRange = 10.0f;
	private const float scaleSpeed = 2.0f;
	private const float pulseSpeed = 4.0f;
	private const float pulseRange = 0.4f;
	
	public Light FlameGlow;

	private Vector3 scale;
	private float radians;
	
	// Initialization.
	private void Awake()
	{
		scale = Vector3.zero;
		transform.localScale = scale;
		FlameGlow.range = 0.0f;
		radians = 0.0f;
	}
	
	private void Start()
	{
		StartCoroutine(ScaleUp());
	}
	
	// Update.
	private void Update()
	{
		transform.rotation = Quaternion.Euler(Vector3.zero);
	}
	
	// Animation.
	private IEnumerator ScaleUp()
	{
		while(scale.x < normalScale)
		{
			// The last step can overshoot 2 slightly; SineDance then sets the scale directly from
			// the sine, starting near 2.
			scale.x += Time.deltaTime * scaleSpeed;
			scale.y += Time.deltaTime * scaleSpeed;
			scale.z += Time.deltaTime * scaleSpeed;
			FlameGlow.range += Time.deltaTime * lightRange;
			transform.localScale = scale;
			yield return null;
		}
		
		StartCoroutine(SineDance());
	}
	
	private IEnumerator SineDance()
	{
		float sineScale = 0.0f;

		while(true)
		{
			radians += Time.deltaTime * pulseSpeed;

			sineScale = Mathf.Sin(radians) * pulseRange;
			
			scale.x = normalScale + sineScale;
			scale.y = normalScale + sineScale;
			scale.z = normalScale + sineScale;
			// The light follows the same sine: range = 10 × (1 + sine), so a scale of 2.4 pairs
			// with a range of 14.
			FlameGlow.range = lightRange + (sineScale * lightRange);
			transform.localScale = scale;

			yield return null;
		}
	}
}
