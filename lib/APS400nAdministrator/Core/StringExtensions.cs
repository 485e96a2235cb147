/*
 * Adds a string extension that strips combining accent marks from text.
 */
using System.Globalization;
using System.Text;

namespace APS400nAdministrator.Core
{
	public static class StringExtensions
	{
		/// <summary>
		/// The text without its diacritics ("Dvořák" gives "Dvorak").
		/// </summary>
		public static string RemoveDiacritics(this string self)
		{
			if (self == null)
				return null;
			StringBuilder sb = new StringBuilder(self.Length);
			// FormD splits each accented letter into a base letter plus NonSpacingMark characters,
			// which are skipped, and FormC then recombines what is left; null gives null.
			foreach (char c in self.Normalize(NormalizationForm.FormD))
			{
				if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
					sb.Append(c);
			}
			return sb.ToString().Normalize(NormalizationForm.FormC);
		}
	}
}
