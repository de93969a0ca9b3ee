/*
 * Mirrors the native ANSI TEXTMETRIC layout used by Win32Lib.GetTextMetrics, so the order and
 * types of these private fields define the marshaled layout.
 */
using System.Windows.Forms;

namespace DBQuery.Common
{
	/// <summary>
	/// Provides information pertinent to text fonts.
	/// </summary>
	public struct TextMetric  
	{
		private int tmHeight;
		private int tmAscent;
		private int tmDescent;
		private int tmInternalLeading;
		private int tmExternalLeading;
		private int tmAveCharWidth;
		private int tmMaxCharWidth;
		private int tmWeight;
		private int tmOverhang;
		private int tmDigitizedAspectX;
		private int tmDigitizedAspectY;
		/// <summary>
		/// The character fields are single bytes, matching the ANSI form.
		/// </summary>
		private byte tmFirstChar;
		private byte tmLastChar;
		private byte tmDefaultChar;
		private byte tmBreakChar;
		private byte tmItalic;
		private byte tmUnderlined;
		private byte tmStruckOut;
		private byte tmPitchAndFamily;
		private byte tmCharSet;
	}
}
