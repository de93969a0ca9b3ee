/*
 * Do takes a source string and returns at once without doing anything.
 */
using SyriRia;

namespace DbScanner.Helpers
{
	public static class Export
	{
        public static void Do(string exportFrom)
        {
            return;
        }
    }
}
