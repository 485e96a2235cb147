using System;

namespace APS400.BaseTypes
{
	/// <summary>
	/// Describes the object that contains the Changed property.
	/// </summary>
	public interface IChanged
	{
		/// <summary>
		/// State of the object.
		/// </summary>
		bool Changed{get; set;}

		/// <summary>
		/// Event for the Changed property.
		/// </summary>
		event EventHandler OnChanged;
	}
}
