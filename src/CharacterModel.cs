using UnityEngine;

/// <summary>
/// A shop item's model, the first child of its slot. Selected, it glides to the selector's centre
/// and turns; deselected, it glides back to its slot, faces front and is half transparent again.
/// </summary>
public class CharacterModel : MonoBehaviour
{
	private const float glideSpeed = 8f;
	private const float turnSpeed = 90f;
	private const float transparentAlpha = 0.5f;

	/// <summary>
	/// Also the PlayerPrefs key that is 1 once the item is owned.
	/// </summary>
	public string Name;
	public int Price;
	public GameObject Lock;

	private bool isSelected;

	void Start()
	{
		// In-app items have no lock.
		if (Lock != null)
			Lock.SetActive(PlayerPrefs.GetInt(Name) != 1);

		SetTransparency(transparentAlpha);
	}

	void Update()
	{
		// The parent's origin is the slot or, once selected, the selector's centre.
		transform.localPosition -= transform.localPosition * glideSpeed * Time.deltaTime;

		if (isSelected)
		{
			Vector3 rotation = transform.localEulerAngles;
			rotation.y += turnSpeed * Time.deltaTime;
			transform.localEulerAngles = rotation;
		}
	}

	void CharacterSelected()
	{
		isSelected = true;
	}

	void CharacterDeselected()
	{
		isSelected = false;
		transform.localEulerAngles = Vector3.zero;
		SetTransparency(transparentAlpha);
	}

	public void UnlockCharacter()
	{
		if (Lock != null)
			Lock.SetActive(false);
	}

	void SetTransparency(float alpha)
	{
		MeshRenderer[] meshes = GetComponentsInChildren<MeshRenderer>();
		for (int i = 0; i < meshes.Length; i++)
		{
			Color color = meshes[i].material.color;
			color.a = alpha;
			meshes[i].material.color = color;
		}
	}
}
