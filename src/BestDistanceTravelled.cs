/*
 * Shows the whale's best distance on this object's TextMesh, with a leading asterisk and two
 * decimals, refreshed every 0.2 seconds by a coroutine started in Start.
 */
using UnityEngine;
using System.Collections;

public class BestDistanceTravelled : MonoBehaviour {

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
            textMesh.text = "*" + spermWhale.BestDistanceTravelled.ToString("0.00") + "m";
            yield return new WaitForSeconds(0.2f);
        }
    }
}
