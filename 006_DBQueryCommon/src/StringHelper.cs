namespace DBQuery.Common
{
	/// <summary>
	/// Visual Basic style string helpers.
	/// </summary>
	public static class StringHelper
	{
		/// <summary>
		/// True for a whole number that fits an int, which is how every caller goes on to read it
		/// (Convert.ToInt32). Null or empty text is not numeric.
		/// </summary>
		public static bool IsNumeric(string text)
		{
			int number;
			return int.TryParse(text, out number);
		}

		/// <summary>
		/// The first length characters, or the whole text when it is shorter; null gives "".
		/// A negative length throws.
		/// </summary>
		public static string Left(string text, int length)
		{
			if (text == null) return string.Empty;
			return length >= text.Length ? text : text.Substring(0, length);
		}
	}
}
