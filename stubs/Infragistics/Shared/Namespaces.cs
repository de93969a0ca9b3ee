// Stand-in for namespaces of the third-party UI library that this code imports with `using` but takes
// nothing from; each holds one public marker type so the namespace exists for other assemblies.
namespace Infragistics.Shared
{
    public static partial class SharedNamespace
    {
    }
}

namespace Infragistics.Shared.Serialization
{
    public static partial class SerializationNamespace
    {
    }
}

namespace Infragistics.Shared.Resources
{
    public static partial class ResourcesNamespace
    {
    }
}

namespace Infragistics.Win.UltraWinListBar
{
    public static partial class ListBarNamespace
    {
    }
}

namespace Infragistics.Win.AppStyling.Runtime
{
    public static partial class RuntimeNamespace
    {
    }
}

namespace Infragistics.Win.UltraWinDock.AutoHide
{
    public static partial class AutoHideNamespace
    {
    }
}

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
    public static partial class ExcelExportNamespace
    {
    }
}
