/*
 * Checks a string one character at a time against Unicode categories. It accepts letters, letter
 * numbers, combining marks, decimal digits and connector punctuation, and rejects null, empty or
 * any other character.
 */
using System.Globalization;

namespace GrapeCity.ActiveReports.Internal
{
	internal static class IdentifierValidator
	{
		/// <summary>
		/// Determines whether the specified string value is a valid identifier.
		/// </summary>
		public static bool IsValidLanguageIndependentIdentifier(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return false;
			}

			bool flag = true;
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];
				switch (char.GetUnicodeCategory(c))
				{
					case UnicodeCategory.UppercaseLetter:
					case UnicodeCategory.LowercaseLetter:
					case UnicodeCategory.TitlecaseLetter:
					case UnicodeCategory.ModifierLetter:
					case UnicodeCategory.OtherLetter:
					case UnicodeCategory.LetterNumber:
						flag = false;
						break;
					case UnicodeCategory.NonSpacingMark:
					case UnicodeCategory.SpacingCombiningMark:
					case UnicodeCategory.DecimalDigitNumber:
					case UnicodeCategory.ConnectorPunctuation:
						// Before the first letter, a mark, digit or connector is rejected unless
						// it is '_'. So "_1" and "a1" pass, and "1a" fails.
						if (flag && c != '_')
						{
							return false;
						}
						flag = false;
						break;
					default:
						return false;
				}
			}
			return true;
		}
	}
}
