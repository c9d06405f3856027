/*
 * Broadcasts transition-in to itself and all its children at start. Its other methods, reached by
 * message name, broadcast transition in or out, and the last one also destroys this object and all
 * its children after 0.6 seconds.
 */
using UnityEngine;
public class Transitions : MonoBehaviour
{
	private void Start()
	{
		BroadcastMessage("TriggerTransitionIn", SendMessageOptions.DontRequireReceiver);
	}

	private void BroadcastTransitionOut()
	{
		BroadcastMessage("TriggerTransitionOut", SendMessageOptions.DontRequireReceiver);
	}

	private void BroadcastTransitionIn()
	{
		BroadcastMessage("TriggerTransitionIn", SendMessageOptions.DontRequireReceiver);
	}

	private void BroadcastTransitionOutAndDestroy()
	{
		BroadcastMessage("TriggerTransitionOut", SendMessageOptions.DontRequireReceiver);
		Transform[] transforms = GetComponentsInChildren<Transform>();
		for (int i = 0; i < transforms.Length; i++)
		{
			Destroy(transforms[i].gameObject, 0.6f);
		}
	}
}
