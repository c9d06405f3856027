/*
 * Shifts the interface down as the parent camera gets narrower, from 0 at 16:9 to -2.5 below 3:2.
 */
using UnityEngine;

public class AspectRatioUserInterface : MonoBehaviour 
{
	void Awake()
	{
		Vector3 position = transform.localPosition;
		
		// The bands are checked widest first, so a 16:9 screen stops at the first test.
		if (transform.parent.camera.aspect >= 1.77f)
			position.y = 0;
		else if (transform.parent.camera.aspect >= 1.5f)
			position.y = -1.2f;
		else
			position.y = -2.5f;
		
		transform.localPosition = position;
	}
}
