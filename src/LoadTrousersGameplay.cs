/*
 * At the start of gameplay, spawns the trousers prefab named by the saved CurrentTrousers string
 * at (0.2, 2.7, 0), turned 90 degrees about y, slightly offset from where LoadCharacterGameplay
 * places the character. iTrousers is flagged as owned on every load, so PlayBuyButton always
 * treats it as bought. An unknown name falls back to iTrousers.
 */
using UnityEngine;

public class LoadTrousersGameplay : MonoBehaviour 
{
	public GameObject iTrousers, WoodenTrousers, MetalTrousers, ToyTrousers, YogaTrousers, DealwithitTrousers, RainbowTrousers, LeatherTrousers, 
		CopTrousers, GoldenTrousers, TuxTrousers, SkeletonTrousers;
	void Awake()
	{
		// just in case
		PlayerPrefs.SetInt ("iTrousers", 1);
		
		GameObject chosenTrousers;
		
		// Keys are display names with spaces, such as "Wooden Trousers" for the WoodenTrousers
		// field, matching what PlayBuyButton saves from the selected model's Name.
		string chosenTrousersType = PlayerPrefs.GetString ("CurrentTrousers", "iTrousers");
		switch (chosenTrousersType) 
		{
			case "iTrousers":
				chosenTrousers = Instantiate (iTrousers) as GameObject;
				break;

			case "Wooden Trousers":
				chosenTrousers = Instantiate (WoodenTrousers) as GameObject;
				break;

			case "Metal Trousers":
				chosenTrousers = Instantiate (MetalTrousers) as GameObject;
				break;

			case "Toy Trousers":
				chosenTrousers = Instantiate (ToyTrousers) as GameObject;
				break;
			
			case "Yoga Trousers":
				chosenTrousers = Instantiate (YogaTrousers) as GameObject;
				break;

			case "Dealwithit Trousers":
				chosenTrousers = Instantiate (DealwithitTrousers) as GameObject;
				break;

			case "Rainbow Trousers":
				chosenTrousers = Instantiate (RainbowTrousers) as GameObject;
				break;

			case "Leather Trousers":
				chosenTrousers = Instantiate (LeatherTrousers) as GameObject;
				break;

			case "Cop Trousers":
				chosenTrousers = Instantiate (CopTrousers) as GameObject;
				break;

			case "Golden Trousers":
				chosenTrousers = Instantiate (GoldenTrousers) as GameObject;
				break;

			case "Tux Trousers":
				chosenTrousers = Instantiate (TuxTrousers) as GameObject;
				break;

			case "Skeleton Trousers":
				chosenTrousers = Instantiate (SkeletonTrousers) as GameObject;
				break;

			default:
				chosenTrousers = Instantiate (iTrousers) as GameObject;
				break;
			
		}
		// Without a parent, these local values act as world values.
		chosenTrousers.transform.localPosition = new Vector3 (0.2f, 2.7f, 0f);
		chosenTrousers.transform.localEulerAngles = new Vector3 (0f, 90f, 0f);
	}
}
