using System;

namespace APS400nAdministrator.Utils
{
	/// <summary>
	/// Marks a static rs* string of this library's translations; it is a
	/// TF.Winform.Translations.TranslatableAttribute, so TF's TranslationManager translates it too.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class TranslatableAttribute : TF.Winform.Translations.TranslatableAttribute
	{
	}
}
