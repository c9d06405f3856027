/*
 * Smoothly follows the tagged Player once it passes fixed thresholds. While the control panel is
 * open, it moves toward a point ahead of and above the player.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour 
{
	private const float xDistance = 8f;
	private const float yDistance = 5f;
	private const float cameraMovementSpeed = 5f;
	
	private GameObject Player;
	
	public ActivateControlPanel ActivateControlPanel;
	
	private Vector3 position;
	private float xOffset;
	private float yOffset;
	
	void Start()
	{
		Player = GameObject.FindGameObjectWithTag("Player");
		position = transform.position;
		// The offsets keep the camera where it started at the threshold: with a start x of 10,
		// xOffset is 2, so a player at x 15 puts the target at 17.
		xOffset = transform.position.x - xDistance;
		yOffset = transform.position.y - yDistance;
	}

	void FixedUpdate()
	{
		if (Player.transform.position.x > xDistance)
			position.x = Player.transform.position.x + xOffset;

		if (Player.transform.position.y > yDistance)
			position.y = Player.transform.position.y + yOffset;
		
		// Panel target is the player plus (20, 4), with x set to 15 when below 12 and y held at 0
		// or more; z is kept.
		if (ActivateControlPanel.IsActive)
		{
			Vector3 newPosition = Player.transform.position;
			newPosition.x += 20f;
			newPosition.y += 4f;
			
			if (newPosition.x < 12f)
				newPosition.x = 15f;
				
			if (newPosition.y < 0)
				newPosition.y = 0f;
			
			newPosition.z = position.z;
			// Moves a fraction of the gap each step; with a 0.02 s step that fraction is 5 × 0.02
			// = 10%.
			transform.position += (newPosition - transform.position) * cameraMovementSpeed * Time.fixedDeltaTime;
		}
		else
			transform.position += (position - transform.position) * cameraMovementSpeed * Time.fixedDeltaTime;
	}
}
