using System.IO;
using System.Windows.Forms;
using COA.Globalization;

namespace SyriRia
{
    /// <summary>
    /// Opens the program's help file (ProductName.chm beside the program) at a context id.
    /// </summary>
    public static class HelpFile
    {
        public static void GetHelp(Form owner, string contextId, string topic, string key)
        {
            string file = Path.Combine(Application.StartupPath, Application.ProductName + ".chm");
            if (File.Exists(file))
                Help.ShowHelp(owner, file, HelpNavigator.TopicId, contextId);
            else
                MessageBox.Show(owner, string.Format(MessageFactory.GetString("Help_NotFound", "The help file {0} was not found."), file), Application.ProductName);
        }
    }
}
