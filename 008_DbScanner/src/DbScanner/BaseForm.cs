using System.Windows.Forms;

namespace DbScanner
{
    /// <summary>
    /// Common base of the DbScanner windows. It adds nothing to Form; the forms derive from it so
    /// they share one type.
    /// </summary>
    public class BaseForm : Form
    {
    }
}
