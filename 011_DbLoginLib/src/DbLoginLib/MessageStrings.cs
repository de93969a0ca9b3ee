using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace DbLoginLib
{
    /// <summary>
    /// Message texts by key, the message counterpart of UIStrings. A table for the user interface culture
    /// (StartupPath\&lt;culture&gt;\DbLoginLib.resources.dll, base name "DbLoginLib.Message.&lt;culture&gt;", or one
    /// set by the caller) comes first; the string table built into this library (Message.resx) comes next,
    /// and the caller's default text last.
    /// </summary>
    public class MessageStrings
    {
        /// <summary>
        /// Static, so every instance shares one manager.
        /// </summary>
        private static ResourceManager resourceManager;
        private static readonly ResourceManager builtInTable = new ResourceManager("DbLoginLib.Message", typeof(MessageStrings).Assembly);

        private static MessageStrings instance;
        public static MessageStrings Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MessageStrings();
                }
                return instance;
            }
        }

        public ResourceManager GetResource()
        {
            return resourceManager;
        }

        /// <summary>
        /// Loads the table of the current user interface culture; without one the manager is cleared and the
        /// built-in table is used.
        /// </summary>
        public void SetResource()
        {
            try
            {
                CultureInfo ci = Thread.CurrentThread.CurrentUICulture;
                string str = Path.Combine(ci.Name, "DbLoginLib.resources.dll");
                str = Path.Combine(Application.StartupPath, str);
                Assembly assembly = Assembly.LoadFile(str);
                resourceManager = new ResourceManager("DbLoginLib.Message." + ci.Name, assembly);
            }
            catch (Exception)
            {
                resourceManager = null;
            }
        }

        /// <summary>
        /// Set Resource from an instance
        /// </summary>
        public void SetResource(ResourceManager resources)
        {
            resourceManager = resources;
        }

        /// <summary>
        /// Switches the messages to a culture, with the same rules as UIStrings.ApplyCulture; a culture without
        /// a table of its own keeps the previous one.
        /// </summary>
        public void ApplyCulture(CultureInfo ci)
        {
            if (ci.Name == "")
            {
                if (!UIStrings.IsLanguageExisted(Thread.CurrentThread.CurrentUICulture.Name))
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-GB");
            }
            else
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(ci.Name);
            }
            ci = Thread.CurrentThread.CurrentUICulture;
            try
            {
                string str = Path.Combine(Path.Combine(Application.StartupPath, ci.Name), "DbLoginLib.resources.dll");
                Assembly assembly = Assembly.LoadFile(str);
                resourceManager = new ResourceManager("DbLoginLib.Message." + ci.Name, assembly);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The text of the key; a key found in no table comes back as itself.
        /// </summary>
        public static string GetString(string key)
        {
            return GetString(key, key);
        }

        public static string GetString(string key, string defaultText)
        {
            string str = null;
            try
            {
                if (resourceManager != null)
                    str = resourceManager.GetString(key);
            }
            catch (Exception)
            {
            }
            if (str == null)
                str = builtInTable.GetString(key, CultureInfo.InvariantCulture);
            return str ?? defaultText;
        }

        /// <summary>
        /// The text of the key with {0}, {1}... filled from args.
        /// </summary>
        public static string GetString(string key, string defaultText, string[] args)
        {
            return string.Format(GetString(key, defaultText), args);
        }
    }
}
