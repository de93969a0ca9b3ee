using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;

namespace COA.Globalization
{
    /// <summary>
    /// Message texts by key. The texts come from the string table shipped in this library
    /// (Globalization/Messages.xml, the neutral English table); a table named
    /// Messages.&lt;culture&gt;.xml, when present, overrides it for that culture and its children.
    /// </summary>
    public sealed class MessageFactory
    {
        private const string TablePrefix = "COA.Globalization.Messages";
        private static readonly MessageFactory instance = new MessageFactory();
        private Dictionary<string, string> messages;

        public static MessageFactory Instance
        {
            get { return instance; }
        }

        /// <summary>Loads the table of the current user interface culture.</summary>
        public void InitializeResource()
        {
            messages = LoadTable(CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Switches the messages to the culture; an empty culture name goes back to the culture
        /// the program started with.
        /// </summary>
        public void ApplyCulture(CultureInfo culture)
        {
            Thread.CurrentThread.CurrentUICulture = culture.Name.Length == 0 ? UIFactory.StartUICulture : culture;
            messages = LoadTable(Thread.CurrentThread.CurrentUICulture);
        }

        /// <summary>The text of the key; a key missing from the table comes back as itself.</summary>
        public static string GetString(string key)
        {
            return GetString(key, key);
        }

        /// <summary>The text of the key, or the given default text when the table has none.</summary>
        public static string GetString(string key, string defaultText)
        {
            string text;
            return instance.Messages.TryGetValue(key, out text) ? text : defaultText;
        }

        private Dictionary<string, string> Messages
        {
            get { return messages ?? (messages = LoadTable(CultureInfo.CurrentUICulture)); }
        }

        private static Dictionary<string, string> LoadTable(CultureInfo culture)
        {
            // The neutral table first, then each culture from the most general to the most specific.
            Stack<string> names = new Stack<string>();
            for (CultureInfo c = culture; c != null && c.Name.Length > 0; c = c.Parent)
            {
                names.Push(TablePrefix + "." + c.Name + ".xml");
            }
            names.Push(TablePrefix + ".xml");

            Dictionary<string, string> table = new Dictionary<string, string>();
            Assembly assembly = typeof(MessageFactory).Assembly;
            foreach (string name in names)
            {
                using (Stream stream = assembly.GetManifestResourceStream(name))
                {
                    if (stream == null)
                        continue;
                    foreach (XElement message in XDocument.Load(stream).Root.Elements("message"))
                    {
                        table[(string)message.Attribute("key")] = message.Value;
                    }
                }
            }
            return table;
        }
    }
}
