/*
 * Loads scene 1 when a ButtonPress message reaches this object.
 */
using UnityEngine;

public class ShoppingButton : MonoBehaviour {

	void ButtonPress () {
        Application.LoadLevel(1);
	}
}
