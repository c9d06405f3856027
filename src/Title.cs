/*
 * Plays the children's transition-in on start. When the player first steps or the whale dies, it
 * tells every child to transition out and destroys this object and all its children 0.6 seconds
 * later.
 */
using UnityEngine;
public class Title : MonoBehaviour
{
	private void OnEnable()
	{
		Player.OnFirstStep += new Player.DefaultAction(BroadcastTransitionOutAndDestroy);
		SpermWhale.OnDeath += new SpermWhale.DefaultAction(BroadcastTransitionOutAndDestroy);
	}
	
	private void OnDisable()
	{
		// Removing a freshly made delegate works because delegate equality compares target and
		// method.
		Player.OnFirstStep -= new Player.DefaultAction(BroadcastTransitionOutAndDestroy);
		SpermWhale.OnDeath -= new SpermWhale.DefaultAction(BroadcastTransitionOutAndDestroy);
	}

	private void Start()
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
