/*
 * Places a marker at the saved best distance along x and labels it, for example 12.3456 as
 * "12.35m".
 */
using UnityEngine;

public class BestDistanceMarker : MonoBehaviour 
{
	public TextMesh textMesh;
	
	private float bestDistance;
	
	void Start()
	{
		bestDistance = PlayerPrefs.GetFloat("BestDistance", 0);
	
		// With no record yet (0), the marker keeps its scene position and text.
		if (bestDistance > 0)
		{
			Vector3 position = transform.position;
			position.x = bestDistance; 
			transform.position = position;
			textMesh.text = bestDistance.ToString("0.00") + "m";
		}
	}
}
