/*
 * When the selection scene loads, sets this object's local x to the negated world x of the
 * transform matching the saved CurrentTrousers name, keeping y and z. Keys are display names like
 * "Cop Trousers"; anything unknown uses iTrousers.
 */
using UnityEngine;

public class LoadTrousersShopping : MonoBehaviour {

	public Transform iTrousers, WoodenTrousers, MetalTrousers, ToyTrousers, YogaTrousers, DealwithitTrousers, RainbowTrousers, LeatherTrousers, 
	CopTrousers, GoldenTrousers, TuxTrousers, SkeletonTrousers;
	
	private Vector3 position;
	
	// Use this for initialization
	void Awake () {
		string trousers = PlayerPrefs.GetString("CurrentTrousers", "iTrousers");
		
		position = transform.localPosition;
		
		switch (trousers)
		{
		case "iTrousers":
			position.x = -iTrousers.position.x;
			break;
			
		case "Wooden Trousers":
			position.x = -WoodenTrousers.position.x;
			break;
			
		case "Metal Trousers":
			position.x = -MetalTrousers.position.x;
			break;
			
		case "Toy Trousers":
			position.x = -ToyTrousers.position.x;
			break;
			
		case "Yoga Trousers":
			position.x = -YogaTrousers.position.x;
			break;
			
		case "Dealwithit Trousers":
			position.x = -DealwithitTrousers.position.x;
			break;
			
		case "Rainbow Trousers":
			position.x = -RainbowTrousers.position.x;
			break;
			
		case "Leather Trousers":
			position.x = -LeatherTrousers.position.x;
			break;
			
		case "Cop Trousers":
			position.x = -CopTrousers.position.x;
			break;
			
		case "Golden Trousers":
			position.x = -GoldenTrousers.position.x;
			break;
			
		case "Tux Trousers":
			position.x = -TuxTrousers.position.x;
			break;
			
		case "Skeleton Trousers":
			position.x = -SkeletonTrousers.position.x;
			break;
			
		default:
			position.x = -iTrousers.position.x;
			break;
		}
		
		// Example: with the GoldenTrousers transform at world x 9.5, local x becomes -9.5. Each
		// marker's world x is read before this object moves, so it reflects the starting layout.
		transform.localPosition = position;
	}
}
