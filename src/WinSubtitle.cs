/*
 * Keeps a win count under "Wins". On each SpermWhale.OnWin it increments the count, saves it and
 * shows the last three digits, using suffix index 3 for teens and otherwise choosing by the ones
 * digit. Nothing is shown at start; the digits update only when a win arrives.
 */
using UnityEngine;

public class WinSubtitle : MonoBehaviour
{
	public Digit OnesDigit;
	public Digit TensDigit;
	public Digit HundredsDigit;
	public Digit Suffix;

	private int wins;

	private void OnEnable()
	{
		SpermWhale.OnWin += new SpermWhale.DefaultAction(IncrementWin);
	}

	private void OnDisable()
	{
		SpermWhale.OnWin -= new SpermWhale.DefaultAction(IncrementWin);
	}
	private void Start()
	{
		wins = PlayerPrefs.GetInt("Wins", 0);
	}

	private void IncrementWin()
	{
		wins++;
		PlayerPrefs.SetInt("Wins", wins);
		EnableDigits();
	}

	private void EnableDigits()
	{
		// A count of 1234 shows 2, 3, 4, because the thousands digit is dropped.
		int ones = wins % 10;
		int tens = Mathf.FloorToInt((wins % 100) / 10);
		int hundreds = Mathf.FloorToInt((wins % 1000) / 100);

		OnesDigit.EnableDigit(ones);
		TensDigit.EnableDigit(tens);
		HundredsDigit.EnableDigit(hundreds);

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
}
