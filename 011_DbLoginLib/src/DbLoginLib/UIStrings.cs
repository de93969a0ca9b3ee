/*
 * Localizes Windows Forms by loading a satellite resource assembly from a culture-named folder
 * under the startup path, then writing its strings into the Text, HeaderText and Caption
 * properties of a form and its fields. The ResourceManager is static, so all UIStrings instances
 * share it. The Instance singleton keeps the list of registered forms. SetResource or ApplyCulture
 * must load resources before AddForm, because AddForm ignores forms while the manager is null.
 * ApplyCulture changes the thread UI culture, reloads the resources and reapplies strings to every
 * registered form, and each form is unregistered when it closes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Security.Policy;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.IO;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace DbLoginLib
{
    public class UIStrings
    {
        /// <summary>
        /// Pairs a resource-key name with an object and the declared type of the field it came
        /// from, not the object's runtime type.
        /// </summary>
        private class ChangeInfo
        {
            private string name;
            private object value;
            private Type type;

            public string Name
            {
                get { return name; }
            }

            public object Value
            {
                get { return value; }
            }

            public Type Type
            {
                get { return type; }
            }

            public ChangeInfo(string name, object value, Type type)
            {
                this.name = name;
                this.value = value;
                this.type = type;
            }
        }

        /// <summary>
        /// Null until a load succeeds or SetResource assigns it, and null again after a failed
        /// SetResource().
        /// </summary>
        private static ResourceManager resourceManager;
        public ResourceManager GetResource()
        {
            return resourceManager;
        }
        /// <summary>
        /// Returns true only if StartupPath\&lt;culture name&gt;\DbLoginLib.resources.dll loads;
        /// any exception, including a bad culture name, gives false.
        /// </summary>
        public static bool IsLanguageExisted(string cultureName)
        {
            try
            {
                CultureInfo ci = new CultureInfo(cultureName);
                string str = Path.Combine(ci.Name, "DbLoginLib.resources.dll");
                str = Path.Combine(Application.StartupPath, str);
                Assembly.LoadFile(str);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// On OS major version 5 or lower this uses the input language's culture; on later versions
        /// it keeps the current UI culture. Either way it falls back to en-GB when the satellite
        /// assembly is missing. Exceptions are swallowed.
        /// </summary>
        public static void SetLocalization()
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture.ClearCachedData();
                if (Environment.OSVersion.Version.Major <= 5)
                    if (!IsLanguageExisted(InputLanguage.CurrentInputLanguage.Culture.Name))
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-GB");
                    else
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(InputLanguage.CurrentInputLanguage.Culture.Name);
                else //Windows Vista and later
                    if (!IsLanguageExisted(Thread.CurrentThread.CurrentUICulture.Name))
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-GB");
            }
            catch
            {
            }
        }
        /// <summary>
        /// For fr-FR this loads StartupPath\fr-FR\DbLoginLib.resources.dll with base name
        /// DbLoginLib.String.fr-FR.
        /// </summary>
        public void SetResource()
        {
            try
            {
                CultureInfo ci = Thread.CurrentThread.CurrentUICulture;
                string str = Path.Combine(ci.Name, "DbLoginLib.resources.dll");
                str = Path.Combine(Application.StartupPath, str);
                Assembly assembly = Assembly.LoadFile(str);
                string path = "DbLoginLib.String." + ci.Name;
                resourceManager = new ResourceManager(path, assembly);
            }
            catch (Exception)
            {
                // A null manager makes AddForm skip forms until resources are set.
                resourceManager = null;
            }
        }
        /// <summary>
        /// Set Resource from an instance
        /// </summary>
        /// <param name="resources"></param>
        public void SetResource(ResourceManager resources)
        {
            // Replaces the manager for every instance; passing null disables AddForm.
            resourceManager = resources;
        }

        /// <summary>
        /// Created on first access to Instance.
        /// </summary>
        private static UIStrings instance;
        public static UIStrings Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UIStrings();
                }
                return instance;
            }
        }
        /// <summary>
        /// Forms that ApplyCulture reapplies strings to.
        /// </summary>
        protected List<System.Windows.Forms.Form> forms = new List<Form>();
        public void AddForm(Form form)
        {
            if (form == null)
                return;

            // Without resources the form is neither translated nor registered, and no error is
            // raised.
            if (resourceManager == null)
            {
                return;
            }
            this.forms.Add(form);
            this.ApplyCultureToForm(form);
            // Closing the form removes it from the list through Form_FormClosed.
            form.FormClosed += new FormClosedEventHandler(this.Form_FormClosed);
        }
        /// <summary>
        /// Builds the key prefix: the form itself uses its bare name, and a field btnOk on form
        /// LoginForm gives LoginForm.btnOk.
        /// </summary>
        private string FullObjectRef(string strin, string strroot)
        {
            string strReturn = "";
            strReturn = strin;
            if (strin != strroot)
                strReturn = strroot + "." + strReturn;
            return strReturn;
        }

        /// <summary>
        /// Apply a culture to language to all child forms.
        /// </summary>
        /// <param name="ci"></param>
        public void ApplyCulture(CultureInfo ci)
        {
            // An empty culture name picks the culture by the same rule as SetLocalization.
            // Otherwise the named culture is constructed here, outside the try block, so an
            // exception from it reaches the caller.
            if (ci.Name == "")
            {
                if (Environment.OSVersion.Version.Major <= 5)
                    if (!IsLanguageExisted(InputLanguage.CurrentInputLanguage.Culture.Name))
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-GB");
                    else
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(InputLanguage.CurrentInputLanguage.Culture.Name);
                else //Windows Vista and later
                    if (!IsLanguageExisted(Thread.CurrentThread.CurrentUICulture.Name))
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-GB");
            }
            else
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(ci.Name);
            }
            // Reread so the fallback culture, if one was chosen, is the one loaded.
            ci = Thread.CurrentThread.CurrentUICulture;
            try
            {
                this.LoadResource(ci);
                // LoadResource keeps the previous manager on failure, so this throws only if none
                // was ever loaded; otherwise forms are refreshed with the old strings.
                if (resourceManager == null)
                {
                    throw new Exception("Can not load resource file");
                }
                else
                {
                    for (int i = 0; i < forms.Count; i++)
                    {
                        this.ApplyCultureToForm(forms[i]);
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Unlike SetResource(), a failure leaves resourceManager unchanged. A null culture falls
        /// back to the thread UI culture.
        /// </summary>
        private void LoadResource(CultureInfo ci)
        {
            if (ci == null)
                ci = Thread.CurrentThread.CurrentUICulture;
            try
            {
                string str = Path.Combine(ci.Name, "DbLoginLib.resources.dll");
                str = Path.Combine(Application.StartupPath, str);
                System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFile(str);
                string path = "DbLoginLib.String." + ci.Name;
                resourceManager = new ResourceManager(path, assembly);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Only the form and its declared non-public instance fields are visited, so inherited
        /// fields are skipped.
        /// </summary>
        private void ApplyCultureToForm(Form form)
        {
            string name = string.Empty;
            FieldInfo[] fields = form.GetType().GetFields(BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance);
            List<ChangeInfo> objs = new List<ChangeInfo>(fields.Length + 1);
            // The form sits at index 0 and is keyed by its own name.
            objs.Add(new ChangeInfo(form.Name, form, form.GetType()));
            for (int i = 0; i < fields.Length; i++)
            {
                // A leading underscore is stripped, so _btnOk becomes btnOk.
                name = (fields[i].Name.IndexOf("_") == 0) ? fields[i].Name.Substring(1, fields[i].Name.Length - 1) : fields[i].Name;
                objs.Add(new ChangeInfo(name, fields[i].GetValue(form), fields[i].FieldType));
            }
            objs.TrimExcess();
            for (int i = 0; i < objs.Count; i++)
            {
                // The check uses the field's declared type, so a field typed exactly as Control is
                // not suspended.
                if (objs[i].Type.IsSubclassOf(typeof(Control)))
                    objs[i].Type.InvokeMember("SuspendLayout", BindingFlags.InvokeMethod, null, objs[i].Value, null);
            }
            

            for (int i = 0; i < objs.Count; i++)
            {
                // Each property is set only if it is a writable string property and the key, for
                // example LoginForm.btnOk.Text, yields a non-empty string; otherwise the current
                // value stays.
                if (objs[i].Type.GetProperty("Text", typeof(string)) != null)
                    if (objs[i].Type.GetProperty("Text", typeof(string)).CanWrite)
                    {
                        string str = resourceManager.GetString(this.FullObjectRef(objs[i].Name, form.Name) + ".Text");
                        if (str != null && str!="")
                            objs[i].Type.InvokeMember("Text", BindingFlags.SetProperty, null, objs[i].Value, new object[] { str });
                    }
                if (objs[i].Type.GetProperty("HeaderText", typeof(string)) != null)
                    if (objs[i].Type.GetProperty("HeaderText", typeof(string)).CanWrite)
                    {
                        string str = resourceManager.GetString(this.FullObjectRef(objs[i].Name, form.Name) + ".HeaderText");
                        if (str != null && str != "")
                            objs[i].Type.InvokeMember("HeaderText", BindingFlags.SetProperty, null, objs[i].Value, new object[] { str });
                    }
                if (objs[i].Type.GetProperty("Caption", typeof(string)) != null)
                    if (objs[i].Type.GetProperty("Caption", typeof(string)).CanWrite)
                    {
                        string str = resourceManager.GetString(this.FullObjectRef(objs[i].Name, form.Name) + ".Caption");
                        if (str != null && str != "")
                            objs[i].Type.InvokeMember("Caption", BindingFlags.SetProperty, null, objs[i].Value, new object[] { str });
                    }                
            }


            // Runs in reverse, so fields resume before the form at index 0, each with layout
            // performed.
            for (int i = objs.Count - 1; i >= 0; i--)
            {
                if (objs[i].Type.IsSubclassOf(typeof(Control)))
                    objs[i].Type.InvokeMember("ResumeLayout", BindingFlags.InvokeMethod, null, objs[i].Value, new object[] { true });
            }
        }
        private void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only Form senders are unregistered.
            Form form = sender as Form;
            if (form != null)
                this.RemoveForm(form);
        }
        public bool RemoveForm(Form form)
        {
            if (form == null)
                return false;

            // Detaches the handler so a later close does not call RemoveForm again.
            form.FormClosed -= this.Form_FormClosed;

            // Returns false if the form was never registered.
            return this.forms.Remove(form);
        }
    }
}
