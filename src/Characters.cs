using UnityEngine;

/// <summary>
/// A row of shop slots. A finger that goes down on one of the slots drags the row along x until it
/// is lifted; a selector's trigger picks whichever slot reaches it.
/// </summary>
public class Characters : MonoBehaviour
{
	public GameObject UICamera;

	private bool isDragging;
	private bool isDisabled;

	// Update.
	void Update()
	{
		if (isDisabled || Input.touches.Length == 0)
			return;

		Touch touch = Input.touches[0];
		if (touch.phase == TouchPhase.Began)
		{
			// Construct a ray from the UI camera.
			Ray ray = UICamera.camera.ScreenPointToRay(touch.position);
			RaycastHit hit;
			isDragging = Physics.Raycast(ray, out hit, 100.0f) && hit.transform.parent == transform;
		}
		else if (touch.phase == TouchPhase.Moved && isDragging)
		{
			// Pixels to world units, so the row keeps up with the finger.
			Vector3 position = transform.localPosition;
			position.x += touch.deltaPosition.x * UICamera.camera.orthographicSize * 2f / Screen.height;
			transform.localPosition = position;
		}
		else if (touch.phase == TouchPhase.Ended)
		{
			isDragging = false;
		}
	}

	/// <summary>
	/// Hides the row and ignores drags while an in-app item is selected. Nothing is deactivated, so
	/// no trigger fires.
	/// </summary>
	public void DisalbeForIAP()
	{
		isDisabled = true;
		isDragging = false;
		ShowRenderers(false);
	}

	public void EnableForIAP()
	{
		isDisabled = false;
		ShowRenderers(true);
	}

	void ShowRenderers(bool show)
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++)
			renderers[i].enabled = show;
	}
}
