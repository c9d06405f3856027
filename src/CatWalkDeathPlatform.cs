/*
 * Sends ActivateDeath to any Whale-tagged collider that enters this trigger.
 */
using UnityEngine;

public class CatWalkDeathPlatform : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Whale")
			other.SendMessage("ActivateDeath");
	}
}
