/*
 * Shows the whale's current distance on this object's TextMesh, with two decimals and an "m"
 * suffix, refreshed every 0.2 seconds by a coroutine started in Start.
 */
using UnityEngine;
using System.Collections;

public class DistanceTravelled : MonoBehaviour {

    private SpermWhale spermWhale;

    private TextMesh textMesh;

	// Use this for initialization
	void Start () {
        spermWhale = GameObject.FindGameObjectWithTag("Whale").GetComponent<SpermWhale>();
        textMesh = GetComponent<TextMesh>();
        StartCoroutine(UpdateText());
	}

    IEnumerator UpdateText()
    {
        while (true)
        {
            textMesh.text = spermWhale.DistanceTravelled.ToString("0.00") + "m";
            yield return new WaitForSeconds(0.2f);
        }
    }
}
