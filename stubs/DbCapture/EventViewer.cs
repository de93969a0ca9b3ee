// Stand-in for the DbCapture client library's event writer: writes through the system event log
// (under Mono, MONO_EVENTLOG_TYPE chooses where entries go).
using System.Diagnostics;

namespace DbCapCommon
{
    public static class EventViewer
    {
        /// <summary>
        /// type is an EventLogEntryType value (1 Error, 2 Warning, 4 Information).
        /// </summary>
        public static void WriteWindowsEvent(string msg, string source, int id, int type)
        {
            EventLog.WriteEntry(source, msg, (EventLogEntryType)type, id);
        }
    }
}
