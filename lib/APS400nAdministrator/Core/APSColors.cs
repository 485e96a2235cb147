/*
 * Supplies the program's fixed colours as static read-only properties, each getter building the
 * Color anew from red, green and blue parts, always fully opaque.
 */
using System.Drawing;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// The colours of the program's panels and monitors.
	/// </summary>
	public static class APSColors
	{
		public static Color LightBlue { get { return Color.FromArgb(0xDC, 0xE6, 0xF5); } }
		public static Color MiddleBlue { get { return Color.FromArgb(0x9C, 0xB8, 0xE0); } }
		public static Color LightOrange { get { return Color.FromArgb(0xFF, 0xE8, 0xCC); } }
		public static Color MiddleOrange { get { return Color.FromArgb(0xFF, 0xC0, 0x70); } }
		public static Color MiddleGreen { get { return Color.FromArgb(0x90, 0xD0, 0x90); } }
		public static Color MiddleRed { get { return Color.FromArgb(0xF0, 0x80, 0x80); } }
		public static Color GreyBackground { get { return Color.FromArgb(0xE8, 0xE8, 0xE8); } }
		public static Color Information { get { return Color.FromArgb(0xCC, 0xE5, 0xFF); } }
		/// <summary>
		/// Alert and Warning, unlike the others, are typed Color? so they can go straight to
		/// parameters that take an optional colour, such as the image monitor's text and back
		/// colours; their getters never return null.
		/// </summary>
		public static Color? Alert { get { return Color.FromArgb(0xFF, 0x60, 0x60); } }
		public static Color? Warning { get { return Color.FromArgb(0xFF, 0xD0, 0x50); } }
	}
}
