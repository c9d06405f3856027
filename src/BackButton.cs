/*
 * The Escape key, which Unity also reports for the Android back button, quits from scene 0 and
 * returns to scene 0 from anywhere else.
 */
using UnityEngine;

public class BackButton : MonoBehaviour 
{
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (Application.loadedLevel == 0)
				Application.Quit();
			else
				Application.LoadLevel(0);
		}
	}
}
