using UnityEngine;

/// <summary>
/// The character row's centre: TrouserSelect for "Character" slots, without in-app items.
/// </summary>
public class CharacterSelect : TrouserSelect
{
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Character")
		{
			// The selectable model must be the first child of the trigger collider's object.
			Transform characterModel = other.transform.GetChild(0);
			CharacterModel character = characterModel.GetComponent<CharacterModel>();

			// place model in center
			characterModel.parent = transform;

			// Show model name
			Name.text = character.Name;

			// Change play buy button
			PlayBuy.SetCharacterState(character);

			characterModel.SendMessage("CharacterSelected");

			TurnOffTransparency();
		}
	}

	// The selected model is hidden while an in-app item is selected.
	public void DisableForIAP()
	{
		ShowRenderers(false);
	}

	public void EnableForIAP()
	{
		ShowRenderers(true);
	}

	void ShowRenderers(bool show)
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++)
			renderers[i].enabled = show;
	}
}
