using System;

namespace TF.Winform.Translations
{
	/// <summary>
	/// Marks a static string field (rs*) whose value the TranslationManager replaces with its
	/// translation in the active language.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class TranslatableAttribute : Attribute
	{
	}
}
