/*
 * Raises static OnWin with this trigger's x position when a Player-tagged collider enters.
 */
using UnityEngine;
public class WinTrigger : MonoBehaviour
{
	public static WinAction OnWin;

	public delegate void WinAction(float distance);

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player") && OnWin != null)
		{
			OnWin(transform.position.x);
		}
	}
}
