/*
 * Delegate types for callbacks that pass a status, a language name or an environment name.
 */
namespace DbLoginLib
{
    public static class Util
    {
        public delegate void UpdateStatus(string status);
        public delegate void ChangeLanguage(string LanguageName);
        public delegate void ChangeEnvironment(string EvnName);
    }
}
