/*
 * Sizes the UI camera by aspect, going from 3.3 at 16:9 up to 4.4 below 3:2.
 */
using UnityEngine;

public class AspectRatioUICamera : MonoBehaviour 
{
	void Awake()
	{
		if (camera.aspect >= 1.77f)
			camera.orthographicSize = 3.3f;
		else if (camera.aspect >= 1.5f)
			camera.orthographicSize = 3.9f;
		else
			camera.orthographicSize = 4.4f;
	}
}
