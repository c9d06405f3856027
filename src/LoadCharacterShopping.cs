/*
 * When the selection scene loads, sets this object's local x to the negated world x of the
 * transform matching the saved CurrentCharacter name, keeping y and z. Names use the same keys as
 * gameplay loading, with "Sir Sermy" mapped to SirSermy; anything unknown uses Spermy.
 */
using UnityEngine;

public class LoadCharacterShopping : MonoBehaviour {

    public Transform Spermy, Germy, Rermy, Bermy, Fermy, Dermy, Clermy, Kermy, Policermy, Crazermy, SirSermy, Lucifermy;

    private Vector3 position;

	// Use this for initialization
	void Awake () {
        string character = PlayerPrefs.GetString("CurrentCharacter", "Spermy");

        position = transform.localPosition;

        switch (character)
        {
	        case "Spermy":
		        position.x = -Spermy.position.x;
		        break;

	        case "Germy":
		        position.x = -Germy.position.x;
		        break;

	        case "Rermy":
		        position.x = -Rermy.position.x;
		        break;

	        case "Bermy":
		        position.x = -Bermy.position.x;
		        break;
	
	        case "Fermy":
		        position.x = -Fermy.position.x;
		        break;

	        case "Dermy":
		        position.x = -Dermy.position.x;
		        break;

	        case "Clermy":
		        position.x = -Clermy.position.x;
		        break;

	        case "Kermy":
		        position.x = -Kermy.position.x;
		        break;

	        case "Policermy":
		        position.x = -Policermy.position.x;
		        break;

	        case "Crazermy":
		        position.x = -Crazermy.position.x;
		        break;

	        case "Sir Sermy":
		        position.x = -SirSermy.position.x;
		        break;
	
	        case "Lucifermy":
		        position.x = -Lucifermy.position.x;
		        break;

	        default:
		        position.x = -Spermy.position.x;
		        break;
        }

        // Example: with the Kermy transform at world x 12, local x becomes -12. The marker's world
        // x is read before this move, so it reflects the starting layout.
        transform.localPosition = position;
    }
}
