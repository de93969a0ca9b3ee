using System;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

namespace DbAcqCommon
{
    /// <summary>
    /// The settings files of a source: a root element named after the settings class holding one
    /// element per property, named after it, whose text is the value (enums by name, numbers and
    /// booleans invariant), e.g. &lt;TWAINProps&gt;&lt;PixelType&gt;BITONAL&lt;/PixelType&gt;...&lt;/TWAINProps&gt;.
    /// Elements of no property are ignored; missing ones leave the property as it is. Save writes
    /// every public read-write property but those named in skip.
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

        public static bool Save(object settings, string filename, ref string errormessage, params string[] skip)
        {
            try
            {
                XElement root = new XElement(settings.GetType().Name);
                foreach (PropertyInfo property in settings.GetType().GetProperties())
                {
                    if (property.CanRead && property.CanWrite && Array.IndexOf(skip, property.Name) < 0)
                    {
                        root.Add(new XElement(property.Name,
                            Convert.ToString(property.GetValue(settings, null), CultureInfo.InvariantCulture)));
                    }
                }
                root.Save(filename);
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
