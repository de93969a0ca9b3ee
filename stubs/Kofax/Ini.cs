// Stands in for the Kofax controls' READ and WRITE actions: a device's settings (its public
// read-write properties, less the ones named as transient) are kept as name=value lines in one
// section of an INI file, the other sections of the file left as they are.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Kofax
{
    internal static class Ini
    {
        /// <summary>Sets the settings found in the section; throws when the file or the section is missing.</summary>
        public static void Read(object device, string file, string section, string[] transient)
        {
            Dictionary<string, string> keys = null;
            bool insection = false;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.StartsWith("["))
                {
                    insection = string.Equals(line, "[" + section + "]", StringComparison.OrdinalIgnoreCase);
                    if (insection && keys == null)
                        keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                }
                else if (insection && eq > 0)
                    keys[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            if (keys == null)
                throw new InvalidOperationException("No section [" + section + "] in " + file);
            string value;
            foreach (PropertyInfo p in Settings(device, transient))
                if (keys.TryGetValue(p.Name, out value))
                    p.SetValue(device, p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, value)
                        : Convert.ChangeType(value, p.PropertyType, CultureInfo.InvariantCulture), null);
        }

        /// <summary>Replaces the section with the device's settings.</summary>
        public static void Write(object device, string file, string section, string[] transient)
        {
            List<string> lines = new List<string>();
            bool insection = false;
            if (File.Exists(file))
                foreach (string raw in File.ReadAllLines(file))
                {
                    if (raw.Trim().StartsWith("["))
                        insection = string.Equals(raw.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase);
                    if (!insection)
                        lines.Add(raw);
                }
            lines.Add("[" + section + "]");
            foreach (PropertyInfo p in Settings(device, transient))
                lines.Add(p.Name + "=" + Convert.ToString(p.GetValue(device, null), CultureInfo.InvariantCulture));
            File.WriteAllLines(file, lines.ToArray());
        }

        private static IEnumerable<PropertyInfo> Settings(object device, string[] transient)
        {
            foreach (PropertyInfo p in device.GetType().GetProperties())
                if (p.GetGetMethod() != null && p.GetSetMethod() != null && Array.IndexOf(transient, p.Name) < 0)
                    yield return p;
        }
    }
}
