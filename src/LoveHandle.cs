/*
 * Maps a handle's local z linearly into a value between MinLimit and MaxLimit. z at lowerZ (1.42)
 * gives MinLimit and z at upperZ (-0.54) gives MaxLimit. For example, with limits 0 and 90, z =
 * 0.44 gives t = (0.44 − 1.42) / (−1.96) = 0.5, so the value is 45. Update recomputes the value
 * from the position every frame. PushNewValue does the reverse, placing the handle for a given
 * value without clamping, so values outside the limits put it outside the z range.
 */
using UnityEngine;

public class LoveHandle : MonoBehaviour
{
	// Constants.
	private const float lowerZ = 1.42f;
	private const float upperZ = -0.54f;

	// Exported variables.
	public float MinLimit;
	public float MaxLimit;

	// Private variables.
	private float currentValue;
	private Vector3 localPosition;

	public float Value
	{
		get { return currentValue; }
	}

	// Update.
	private void Update()
	{
		float tempValue = (transform.localPosition.z - lowerZ) / (upperZ - lowerZ);
		currentValue = tempValue * (MaxLimit - MinLimit) + MinLimit;
	}

	public void PushNewValue(float newValue)
	{
		currentValue = newValue;
		localPosition = transform.localPosition;
		
		float tempValue = (currentValue - MinLimit) / (MaxLimit - MinLimit);
		// With limits 0 and 90, pushing 45 gives t = 0.5 and z = −1.96 × 0.5 + 1.42 = 0.44. This
		// division needs MaxLimit to differ from MinLimit.
		localPosition.z = (upperZ - lowerZ) * tempValue + lowerZ;
		
		transform.localPosition = localPosition;
	}
}
