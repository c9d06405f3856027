/*
 * Counts how many times this object has awoken, keeps the total in PlayerPrefs under "Attempts",
 * and shows it with up to six Digit components plus a suffix Digit. Digits above the hundreds are
 * placed one at a time. Each one added shifts the lower digits, the suffix and Attempt right by
 * 0.6 and moves this object left by 0.6. The new position is then passed to SetOriginalPosition on
 * this object.
 */
using UnityEngine;
public class SubTitle : MonoBehaviour
{
	private const float shiftAmount = 0.6f;
	public Digit OnesDigit;
	public Digit TensDigit;
	public Digit HundredsDigit;
	public Digit ThousandDigit;
	public Digit TenThousandDigit;
	public Digit HundredThousandDigit;
	public Digit Suffix;
	public GameObject Attempt;
	private int attempts;
	private Vector3 newDigitPosition;

	private void Awake()
	{
		// Reads, increments and writes back before display, so the first run shows 1.
		attempts = PlayerPrefs.GetInt("Attempts", 0);
		attempts++;
		PlayerPrefs.SetInt("Attempts", attempts);

		newDigitPosition = new Vector3(4.1f, 0.0f, 0.0f);
		EnableDigits();
	}

	private void EnableDigits()
	{
		int ones = attempts % 10;
		int tens = Mathf.FloorToInt((attempts % 100) / 10);
		int hundreds = Mathf.FloorToInt((attempts % 1000) / 100);
		int thousands = Mathf.FloorToInt((attempts % 10000) / 1000);
		int tenThousands = Mathf.FloorToInt((attempts % 100000) / 10000);
		int hundredThousands = Mathf.FloorToInt((attempts % 1000000) / 100000);

		OnesDigit.EnableDigit(ones);
		TensDigit.EnableDigit(tens);
		HundredsDigit.EnableDigit(hundreds);
		ThousandDigit.EnableDigit(thousands);
		TenThousandDigit.EnableDigit(tenThousands);
		HundredThousandDigit.EnableDigit(hundredThousands);

		// Each higher digit is placed at newDigitPosition, and later blocks push earlier ones
		// right: for 12345 the thousands digit ends at x 4.7, the ten-thousands digit at 4.1, and
		// Shift runs twice.
		if (attempts >= 1000)
		{
			ThousandDigit.transform.localPosition = newDigitPosition;
			Shift();
		}
		if (attempts >= 10000)
		{
			TenThousandDigit.transform.localPosition = newDigitPosition;
			Vector3 temp = ThousandDigit.transform.localPosition;
			temp.x += shiftAmount;
			ThousandDigit.transform.localPosition = temp;
			Shift();
		}
		if (attempts >= 100000)
		{
			HundredThousandDigit.transform.localPosition = newDigitPosition;
			Vector3 temp = ThousandDigit.transform.localPosition;
			temp.x += shiftAmount;
			ThousandDigit.transform.localPosition = temp;
			temp = TenThousandDigit.transform.localPosition;
			temp.x += shiftAmount;
			TenThousandDigit.transform.localPosition = temp;
			Shift();
		}

		// Teens pick index 3 before the ones digit is checked, so 11, 12 and 113 get 3 while 21
		// gets 0.
		if (tens == 1)
		{
			Suffix.EnableDigit(3);
		}
		else if (ones == 1)
		{
			Suffix.EnableDigit(0);
		}
		else if (ones == 2)
		{
			Suffix.EnableDigit(1);
		}
		else if (ones == 3)
		{
			Suffix.EnableDigit(2);
		}
		else // 0, 4, 5, 6, 7, 8, 9
		{
			Suffix.EnableDigit(3);
		}
	}

	private void Shift()
	{		
		Vector3 temp = OnesDigit.transform.localPosition;
		temp.x += shiftAmount;
		OnesDigit.transform.localPosition = temp;
		
		temp = TensDigit.transform.localPosition;
		temp.x += shiftAmount;
		TensDigit.transform.localPosition = temp;
		
		temp = HundredsDigit.transform.localPosition;
		temp.x += shiftAmount;
		HundredsDigit.transform.localPosition = temp;
				
		temp = Suffix.transform.localPosition;
		temp.x += shiftAmount;
		Suffix.transform.localPosition = temp;
		
		temp = Attempt.transform.localPosition;
		temp.x += shiftAmount;
		Attempt.transform.localPosition = temp;
		
		temp = this.transform.localPosition;
		temp.x -= shiftAmount;
		this.transform.localPosition = temp;
		
		// With default options SendMessage requires a receiver on this GameObject, and Unity logs
		// an error if no component has SetOriginalPosition.
		SendMessage("SetOriginalPosition", temp);
	}
}
