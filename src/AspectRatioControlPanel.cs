/*
 * Sets the panel's local height from the parent camera's aspect, lowering it on narrower screens.
 */
using UnityEngine;

public class AspectRatioControlPanel : MonoBehaviour 
{
	void Awake()
	{
		Vector3 position = transform.localPosition;
		
		// For example, 16:9 (1.777) gives -1.4, 3:2 gives -2.0 and 4:3 (1.333) gives -2.5.
		if (transform.parent.camera.aspect >= 1.77f)
			position.y = -1.4f;
		else if (transform.parent.camera.aspect >= 1.5f)
			position.y = -2.0f;
		else
			position.y = -2.5f;
		
		transform.localPosition = position;
	}
}
