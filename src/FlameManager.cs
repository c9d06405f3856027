/*
 * Sets the scene alight when SpermWhale raises OnDeath. After 5 s it stops the Player's walking
 * and attaches a Fire clone to the Player-tagged object. After 10 s it attaches another clone to
 * the Whale-tagged object. Both targets are found once in Start by tag, so they must exist by
 * then.
 */
using UnityEngine;
using System.Collections;

public class FlameManager : MonoBehaviour
{
	public GameObject Fire;
	private GameObject trousers;
    private GameObject spermWhale;

    // Event Subscription.
    private void OnEnable()
    {
        SpermWhale.OnDeath += StartFire;
    }

    private void OnDisable()
    {
        SpermWhale.OnDeath -= StartFire;
    }

	// Initialization.
	private void Start()
	{
		trousers = GameObject.FindGameObjectWithTag ("Player");
        spermWhale = GameObject.FindGameObjectWithTag("Whale");
	}

    // Start Fires.
    private void StartFire()
    {
        StartCoroutine(StartTrousersFire());
        StartCoroutine(StartWhaleFire());
    }

    private IEnumerator StartTrousersFire()
    {
        yield return new WaitForSeconds(5.0f);

        trousers.GetComponent<Player>().DisableWalk();

        // The clone is spawned at the manager's position, then reparented and its local position
        // zeroed, so it sits at the target's origin and follows it.
        GameObject clone = Instantiate(Fire, transform.position, Quaternion.Euler(Vector3.zero)) as GameObject;
        clone.transform.parent = trousers.transform;
        clone.transform.localPosition = Vector3.zero;
    }

    private IEnumerator StartWhaleFire()
    {
        yield return new WaitForSeconds(10.0f);

        GameObject clone = Instantiate(Fire, transform.position, Quaternion.Euler(Vector3.zero)) as GameObject;
        clone.transform.parent = spermWhale.transform;
        clone.transform.localPosition = Vector3.zero;
    }
}
