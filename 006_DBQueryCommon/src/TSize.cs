using System.Windows.Forms;

namespace DBQuery.Common
{
	/// <summary>
	/// The TSize class defines an object that contains the x and y coordinates of a destination on the screen.
	/// </summary>
	public struct TSize
	{
		/// <summary>
		/// Two ints, width then height, are marshalled in this order for the text-extent call.
		/// </summary>
		private int cx;
		private int cy;
	}
}
