using UnityEngine;

/// <summary>
/// Taps: when the finger lifts, the collider the UI camera saw under it as it went down gets
/// ButtonPress; a tap that went down on nothing makes the player step.
/// </summary>
public class InputManager : MonoBehaviour
{
	public GameObject UICamera;

	private Collider pressedCollider;

	// Update.
	private void Update()
	{
		// Taken on the press, as a button's OnMouseUpAsButton may move colliders on the release.
		if (Input.GetMouseButtonDown(0))
		{
			// Construct a ray from the UI camera.
			Ray ray = UICamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			pressedCollider = Physics.Raycast(ray, out hit, 100.0f) ? hit.collider : null;
		}

		if (!Input.GetMouseButtonUp(0))
			return;

		if (pressedCollider != null)
		{
			pressedCollider.SendMessage("ButtonPress", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			// The shop has no player.
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player != null)
				player.GetComponent<Player>().Step();
		}
	}
}
