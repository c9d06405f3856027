/*
 * Activates the Digits entry for a value and deactivates the previous one, which starts as index
 * 0.
 */
using UnityEngine;

public class Digit : MonoBehaviour {

    public GameObject[] Digits;

	private int currentDigit;

    public void EnableDigit(int digit)
    {
	if (currentDigit != digit)
	{
        Digits[currentDigit].SetActive(false);
        Digits[digit].SetActive(true);
		
		currentDigit = digit;
	}
    }
}
