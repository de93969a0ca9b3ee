using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DBQuery.Common
{
	/// <summary>
	/// TiffLib contains all the static methods to make Tiff translation to work in .Net.
	/// </summary>
	public static class TiffLib
	{
		/// <summary>
		/// All single-page input paths travel in one string, and the library defines how they are
		/// separated.
		/// </summary>
		[DllImport("tifmulti.dll", EntryPoint = "Tiff_Singles_to_Multi")]
		public static extern int Tiff_Singles_to_Multi(string fileNames, string fileOut);

		/// <summary>
		/// Both arguments are file paths, and strings are marshalled as ANSI by default.
		/// </summary>
		[DllImport("Fax2Tif.dll", EntryPoint = "Fax2Tif")]
		public static extern int Fax2Tif(string faxName, string tifName);
	}
}
