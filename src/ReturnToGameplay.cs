/*
 * On click, triggers this object's ButtonPress handlers, then loads scene 0.
 */
using UnityEngine;

public class ReturnToGameplay : MonoBehaviour {

	void OnMouseUpAsButton () {
        SendMessage("ButtonPress");
        Application.LoadLevel(0);
	}
}
