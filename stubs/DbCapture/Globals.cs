// Stand-in for the DbCapture shared library's error formatting.
using System;
using System.Text;

namespace DbShared
{
    public static class Globals
    {
        /// <summary>
        /// The exception's message followed by the message of each inner exception, one a line.
        /// </summary>
        public static string FormattedErrorMessage(Exception ex)
        {
            StringBuilder text = new StringBuilder(ex.Message);
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
            {
                text.Append(Environment.NewLine).Append(inner.Message);
            }
            return text.ToString();
        }
    }
}
