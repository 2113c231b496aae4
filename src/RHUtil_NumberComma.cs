/*
 * Formats an integer with a comma between each group of three digits.
 */
using UnityEngine;
using System.Text;

public class RHUtil_NumberComma
{
	public static string AddCommaToNumber(int value)
	{
		StringBuilder builder = new StringBuilder();

		string data = value.ToString();
		char[] chars = data.ToCharArray();
		int maxCharCounter = chars.Length;

		for(int i = 0; i< chars.Length; i++)
		{
			// A comma goes before index i when the number of characters from i onward is a
			// multiple of 3. For example, "1234567" has 7 characters, so commas go before i=1 and
			// i=4, giving 1,234,567.
			if((maxCharCounter -i)%3 == 0 && 0 != i && maxCharCounter > 3)
			{
				builder.Append(",");
			}

			builder.Append(chars[i]);
		}

		return builder.ToString();
	}
}
