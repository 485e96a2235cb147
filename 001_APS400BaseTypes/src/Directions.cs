namespace APS400.BaseTypes
{
	/// <summary>
	/// Describe card direction for CRT-571.
	/// </summary>
	public enum Directions : int
	{
		/// <summary>
		/// Stored in XML by name, so renaming a member breaks existing configuration files.
		/// </summary>
		Entry = 0,
		Exit = 1
	}
}
