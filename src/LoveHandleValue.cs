/*
 * Each frame it writes the linked handle's value to this object's TextMesh, rounded to at least
 * two integer digits: 7.6 shows as "08" and 123.4 as "123".
 */
using UnityEngine;

public class LoveHandleValue : MonoBehaviour 
{
	public LoveHandle LoveHandleScript;
	private TextMesh textMesh;

	private void Start()
	{
		textMesh = GetComponent<TextMesh>();
	}

	private void Update()
	{
		textMesh.text = LoveHandleScript.Value.ToString("00");
	}
}
