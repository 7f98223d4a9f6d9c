/*
 * Formats a time in seconds as a two-digit minutes:seconds:hundredths string.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public static class TimerUtils
{
	public static string TimeToText(float time)
	{
		// Example: 75.456 gives minutes 1, seconds 15 and fraction 7545 % 100 = 45, printed as
		// 01:15:45.
		int minutes = (int)time / 60;
		int seconds = (int)time % 60;
		int fraction = (int)(time * 100) % 100;

		return CustomTimeFormatter(minutes.ToString(), seconds.ToString(), fraction.ToString());
	}

    private static string CustomTimeFormatter(string minutes, string seconds, string fraction)
    {
		StringBuilder buildMinutes = new StringBuilder(minutes);
		StringBuilder buildSeconds = new StringBuilder(seconds);
		StringBuilder buildFraction = new StringBuilder(fraction);

		// Seconds (0 to 59) and hundredths (0 to 99) never exceed two digits for non-negative
		// time, so only the minutes can reach the branch that deletes the character at index 2.
		if (minutes.Length == 1)
		{
			buildMinutes.Insert(0, '0');
		}
		else if (minutes.Length > 2)
		{
			buildMinutes.Remove(2, 1);
		}

		if (seconds.Length == 1)
		{
			buildSeconds.Insert(0, '0');
		}
		else if (seconds.Length > 2)
		{
			buildSeconds.Remove(2, 1);
		}

		if (fraction.Length == 1)
		{
			buildFraction.Insert(0, '0');
		}
		else if (fraction.Length > 2)
		{
			buildFraction.Remove(2, 1);
		}
		return buildMinutes.ToString() + ":" + buildSeconds.ToString() + ":" + buildFraction.ToString();
    }
}
