/*
 * At the start of gameplay, spawns the character prefab named by the saved CurrentCharacter string
 * at a fixed spot, turned 90 degrees about y. Spermy is flagged as owned in PlayerPrefs on every
 * load, so the ownership check in PlayBuyButton always passes for it. An unknown name falls back
 * to Spermy.
 */
using UnityEngine;

public class LoadCharacterGameplay : MonoBehaviour
{

	public GameObject Spermy, Germy, Rermy, Bermy, Fermy, Dermy, Clermy, Kermy, Policermy, Crazermy, SirSermy, Lucifermy;

	void Awake()
	{
		// just in case
		PlayerPrefs.SetInt ("Spermy", 1);
		
		GameObject chosenCharacter;
		
		// Keys are the names PlayBuyButton saves from CharacterModel.Name, such as "Sir Sermy"
		// with a space for the SirSermy field.
		string chosenCharacterType = PlayerPrefs.GetString ("CurrentCharacter", "Spermy");
		switch (chosenCharacterType) 
		{
			case "Spermy":
			chosenCharacter = Instantiate (Spermy) as GameObject;
			break;

			case "Germy":
				chosenCharacter = Instantiate (Germy) as GameObject;
				break;

			case "Rermy":
				chosenCharacter = Instantiate (Rermy) as GameObject;
				break;
			
			case "Bermy":
				chosenCharacter = Instantiate (Bermy) as GameObject;
				break;

			case "Fermy":
				chosenCharacter = Instantiate (Fermy) as GameObject;
				break;

			case "Dermy":
				chosenCharacter = Instantiate (Dermy) as GameObject;
				break;

			case "Clermy":
				chosenCharacter = Instantiate (Clermy) as GameObject;
				break;

			case "Kermy":
				chosenCharacter = Instantiate (Kermy) as GameObject;
				break;

			case "Policermy":
				chosenCharacter = Instantiate (Policermy) as GameObject;
				break;

			case "Crazermy":
				chosenCharacter = Instantiate (Crazermy) as GameObject;
				break;

			case "Sir Sermy":
				chosenCharacter = Instantiate (SirSermy) as GameObject;
				break;

			case "Lucifermy":
				chosenCharacter = Instantiate (Lucifermy) as GameObject;
				break;

			default:
				chosenCharacter = Instantiate (Spermy) as GameObject;
				break;

		}
		// No parent is given to Instantiate, so these local values are world values.
		chosenCharacter.transform.localPosition = new Vector3 (0f, 4.05f, 0f);
		chosenCharacter.transform.localEulerAngles = new Vector3 (0f, 90f, 0f);
	}
}
