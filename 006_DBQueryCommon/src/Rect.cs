using System.Drawing;
using System.Windows.Forms;

namespace DBQuery.Common
{
	/// <summary>
	/// The Rect or Rectangle Class is used by the Win32 API calls to draw on the screen.
	/// </summary>
	public struct Rect
	{
		/// <summary>
		/// These sequential int fields are marshalled in declaration order, so reordering them
		/// changes what native code reads.
		/// </summary>
		private int left;
		private int top;
		private int right;
		private int bottom;
	}
}
