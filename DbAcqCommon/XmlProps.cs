using System;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

namespace DbAcqCommon
{
    /// <summary>
    /// The settings files of a source: a root element named after the settings class holding one
    /// element per property, named after it, whose text is the value (enums by name, numbers and
    /// booleans invariant), e.g. &lt;TWAINProps&gt;&lt;PixelType&gt;BW&lt;/PixelType&gt;...&lt;/TWAINProps&gt;.
    /// Elements of no property are ignored; missing ones leave the property as it is.
    /// </summary>
    internal static class XmlProps
    {
        public static bool Load(object settings, string filename, ref string errormessage)
        {
            try
            {
                foreach (XElement element in XElement.Load(filename).Elements())
                {
                    PropertyInfo property = settings.GetType().GetProperty(element.Name.LocalName);
                    if (property == null || !property.CanWrite)
                    {
                        continue;
                    }
                    property.SetValue(settings, property.PropertyType.IsEnum
                        ? Enum.Parse(property.PropertyType, element.Value, true)
                        : Convert.ChangeType(element.Value, property.PropertyType, CultureInfo.InvariantCulture), null);
                }
                return true;
            }
            catch (Exception ex)
            {
                errormessage = ex.Message;
                Globals.LogErrorMessage(ex.ToString());
                return false;
            }
        }
    }
}
