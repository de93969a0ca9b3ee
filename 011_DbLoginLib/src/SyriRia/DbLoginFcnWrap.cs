using System;
using System.Text;

namespace SyriRia
{
	/// Static wrapper around the DbLoginIf interface of DbLogin.
	/// 
	/// Failures are written to the Windows event log and to the console.
	static class DbLoginFcnWrap
	{
		/// <summary>
		/// GetSID: Retrieve the SID for the logged in user
		/// </summary>
		/// <returns>A string representation of the sid</returns>
		public static string GetSID()
		{
			// Capacity and the length passed to GetSIDStr must stay equal so the native call
			// cannot write past the buffer.
			int BUFLEN = 64;
			StringBuilder sid = new StringBuilder(BUFLEN);
			int n = DbLoginIf.GetSIDStr(sid, BUFLEN);
			if (n != 0)
			{
				LogError("GetSID failed with error code " + n);
			}
			string strSid = sid.ToString();
			return (strSid);
		}

		/// <summary>
		/// Tests whether the current user is a Guest account
		/// </summary>
		/// <returns>The value reported by DbLoginIf; nonzero means a guest account.</returns>
		public static int IsGuestUser()
		{
			int n = 0;
			n = DbLoginIf.DbCSIsGuestUser();
			return (n);
		}

		/// <summary>
		/// Queries a field from the DbLogin Database table for the current user
		/// </summary>
		/// <param name="envname"></param>
		/// <param name="appname"></param>
		/// <param name="name"></param>
		/// <param name="nlen"></param>
		/// <returns>A string containing the value of the field, or an empty string on failure</returns>
		public static string GetUserDataField(String envname, String appname, String name, int nlen)
		{
			// nlen is both the buffer capacity and the length given to the native call, so the
			// caller sets the longest value it can receive.
			StringBuilder field = new StringBuilder(nlen);
			int n = 0;
			n = DbLoginIf.DbCSGetCurUserFieldEx(envname, appname, name, field, nlen);
			if (n != 0)
			{
				LogError("GetUserDataField failed, env:" + envname + 
					" app:" + appname + " field:" + name + 
					", error code " + n);
				return ("");
			}
			return (field.ToString());
		}
		/// <summary>
		/// Same as above, but for the current user without naming an environment or application.
		/// </summary>
		public static string GetUserDataField(String name, int nlen)
		{
			StringBuilder field = new StringBuilder(nlen);
			int n = DbLoginIf.DbCSGetCurUserField(name, field, nlen);
			if (n != 0)
			{
				LogError("GetUserDataField failed on field " + name + " , error code " + n);
				return ("");
			}
			return (field.ToString());
		}
		/// Returns the last name of the currently logged in user,
		/// or an empty string if the details could not be read.
		public static string GetUserName()
		{
			int n = 0;
			int n1 = 128;
			string result;
			StringBuilder lastname = new StringBuilder(n1);
			int n2 = 128;
			StringBuilder Firstname = new StringBuilder(n2);
			int n3 = 128;
			StringBuilder Miname = new StringBuilder(n3);

			// Each buffer is passed with its own capacity; first and middle names are filled but
			// not returned.
			n = DbLoginIf.DbCSGetCurUserDetails(lastname, n1, Firstname, n2, Miname, n3);

			if (n != 0)
			{
				LogError("DbLogin get current user details failed, error code " + n);
				return ("");
			}
			result =  lastname.ToString();
			return (result);
		}

		static void LogError(String msg)
		{
			DateTime dnow = DateTime.Now;
			String datestamp = dnow.ToShortDateString();
			String timestamp = dnow.ToLongTimeString();
			String strLog = datestamp + " " + timestamp + " " + msg;
			// Every failure is written as a Warning with event id 0.
			WriteWindowsEvent(strLog, 0, (int)System.Diagnostics.EventLogEntryType.Warning);
			Console.WriteLine(strLog);
		}
		public static void WriteWindowsEvent(string evt, int id, int type)
		{
			string src = "DbLoginLib";
			// Creating an event source needs administrative rights, and SourceExists can throw
			// when some logs are unreadable. The empty catch keeps logging from ever throwing to
			// the caller.
			try
			{
				if (!System.Diagnostics.EventLog.SourceExists(src))
				{
					System.Diagnostics.EventLog.CreateEventSource(src, "Application");
				}
				System.Diagnostics.EventLog.WriteEntry(src, evt, (System.Diagnostics.EventLogEntryType)type, id);
			}
			catch
			{ }
		}
	}
}
