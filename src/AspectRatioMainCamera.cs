/*
 * Widens the orthographic view on narrower screens, where 4:3 gets 9.4 against 7 for 16:9.
 */
using UnityEngine;

public class AspectRatioMainCamera : MonoBehaviour 
{
	void Awake()
	{
		if (camera.aspect >= 1.77f)
			camera.orthographicSize = 7f;
		else if (camera.aspect >= 1.5f)
			camera.orthographicSize = 8.2f;
		else
			camera.orthographicSize = 9.4f;
	}
}
