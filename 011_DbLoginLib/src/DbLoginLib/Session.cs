/*
 * Connects to a DbLogin server, logs a user on and checks that the user may run the current
 * Windows Forms application. A caller first runs Connect, which starts the native interface,
 * connects, sets the client ID and reads the server version. GrantSession then logs on by name and
 * password, by SID string or by the current Windows token, and falls back to the LoginForm retry
 * loop in DbLIManualInterventionLogon when a GUI is allowed. After a successful logon,
 * IsExistedApp reads the user's XML to find the environments that grant this application and
 * records the start-up environment. EndSession undoes the logon, the connection and the interface
 * start, in that order. The calls share state through fields such as m_connected, m_loggedon,
 * m_sid and CurUserName, and through one static instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Newtonsoft.Json.Linq;
using static DbLoginLib.Util;
using SyriRia;

namespace DbLoginLib
{
	public class Session
	{
		/// <summary>
		/// The code stores single values from this enum in m_defaultlogintype. The bit values 1, 2
		/// and 4 are the same masks that GetAllowTypes returns and that GrantSession and the login
		/// loop test for Windows, internal and current-Windows-user logon.
		/// </summary>
		public enum LoginTypes
		{
			UNKNOWN = 0,
			WINDOWS = 1,
			INTERNAL = 2,
			CURRENTWINDOWSUSER = 4,
			DBQuery = 8,
			AD = 16
		}

		private string m_server = "";

		private string m_port = "";

		/// <summary>
		/// Only Connect sets this, and only after SetClientID succeeds; EndSession clears it.
		/// GrantSession refuses to authenticate while it is false.
		/// </summary>
		private bool m_connected;

		/// <summary>
		/// True while a server logon is open. It is cleared at each place where this class calls
		/// DbCSLogoff, so a later EndSession does not log off twice.
		/// </summary>
		public bool m_loggedon;

		private ResourceManager m_uiresources;

		private ResourceManager m_messageresources;

		private LoginTypes m_defaultlogintype = LoginTypes.WINDOWS;

		public string CurUserName = "";

		public string CurPassword = string.Empty;

		/// <summary>
		/// The m_updateStatus event and the updateStatus property share this one delegate. The
		/// login retry loop invokes it to report status text.
		/// </summary>
		private UpdateStatus m_updateStatusHandler;

		private static Session instance;

		/// <summary>
		/// Stays 1 unless Connect reads a server version. GetUserDataField uses the environment-
		/// and application-scoped lookup only when this is 2 or higher.
		/// </summary>
		private int m_version = 1;

		/// <summary>
		/// Set when a logon attempt or the application check fails. When the login dialog is
		/// closed, this decides between returning -1 and returning 1.
		/// </summary>
		private bool m_LoginFailed;

		private string m_CurrLanguage = "";

		/// <summary>
		/// Reflects only whether ConnectToDbLoginServer succeeded in the last Connect. A later
		/// failure of SetClientID leaves it true.
		/// </summary>
		public bool m_loggedOntoDbLogin = true;

		/// <summary>
		/// Holds the outcome of the last manual logon: -1 for failure or cancel after failures, 0
		/// for errors, 1 for a dialog closed without failures, or the SID number the server
		/// returned.
		/// </summary>
		public int m_sid;

		/// <summary>
		/// Filled by IsExistedApp, or through the ChangeEnvironment callback, with the environment
		/// the user is allowed to start in. It is reset to empty at the start of each check.
		/// </summary>
		private string m_strStartUpEnv = string.Empty;

		public int Version
		{
			get
			{
				return m_version;
			}
		}

		public event UpdateStatus m_updateStatus
		{
			// Synchronized accessors lock the instance while they combine or remove, so concurrent
			// subscribe and unsubscribe calls cannot lose a handler.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_updateStatusHandler = (UpdateStatus)Delegate.Combine(m_updateStatusHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_updateStatusHandler = (UpdateStatus)Delegate.Remove(m_updateStatusHandler, value);
			}
		}

		public UpdateStatus updateStatus
		{
			get
			{
				return m_updateStatusHandler;
			}
			// Assigning here replaces the whole invocation list, including handlers added through
			// the m_updateStatus event.
			set
			{
				m_updateStatusHandler = value;
			}
		}

		public ResourceManager UIResources
		{
			get
			{
				return m_uiresources;
			}
			// The setter also hands the manager to the UIStrings singleton, which the UIStrings
			// lookups read.
			set
			{
				m_uiresources = value;
				UIStrings.Instance.SetResource(m_uiresources);
			}
		}

		public string CurrLanguage
		{
			get
			{
				return m_CurrLanguage;
			}
			set
			{
				m_CurrLanguage = value;
			}
		}

		public ResourceManager MessageResources
		{
			get
			{
				return m_messageresources;
			}
			set
			{
				m_messageresources = value;
				MessageStrings.Instance.SetResource(m_messageresources);
			}
		}

		public LoginTypes DefaultLoginType
		{
			get
			{
				return m_defaultlogintype;
			}
			set
			{
				m_defaultlogintype = value;
			}
		}

		public Session()
		{
			instance = this;
		}

		/// <summary>
		/// The resources go straight to the string singletons and the m_uiresources and
		/// m_messageresources fields stay null. InitailizeResources later leaves them null too,
		/// because the singletons already hold a resource.
		/// </summary>
		public Session(ResourceManager uiresources, ResourceManager messageresources)
		{
			MessageStrings.Instance.SetResource(messageresources);
			UIStrings.Instance.SetResource(uiresources);
			instance = this;
		}

		/// <summary>
		/// Creates a Session lazily. Because every constructor writes the static field, this
		/// returns the most recently constructed Session.
		/// </summary>
		public static Session Instance()
		{
			if (instance == null)
			{
				instance = new Session();
			}
			return instance;
		}

		/// <summary>
		/// Maps a native return code to user text. 0 gives a fixed success text, the listed codes
		/// use message resources or English fallbacks, and every other code goes to
		/// DbLoginIf.ConvertErrorToString.
		/// </summary>
		private string GetErrorMessage(int nret)
		{
			string empty = "Successful authentication status";
			if (nret == 0)
			{
				return empty;
			}
			if (nret == 19)
			{
				empty = MessageStrings.GetString("ParamNotFound", "DbLogin reported data error, error code " + nret + ", contact administrator");
			}
			else if (nret == 4)
			{
				empty = MessageStrings.GetString("ErrorCommunication", "Communications error, contact administrator");
			}
			else if (nret == 1)
			{
				empty = MessageStrings.GetString("OutOfMemory", "Out of memory error, contact administrator");
			}
			else if (nret == 38)
			{
				empty = MessageStrings.GetString("LoginLib_NotLicensed", "You are not licensed to run application");
			}
			else if (nret == 39)
			{
				empty = "You have not connected to the licence server for 3 days. Please connect your integration server to the license server.";
			}
			else if (nret == 40)
			{
				empty = "Your license has expired";
			}
			else if (nret == 41)
			{
				empty = "Generation date id greater then current date. Your license has expired.";
			}
			else if (nret == 42)
			{
				empty = "License Activation file not found.";
			}
			else if (nret == 43)
			{
				empty = "Failed to communicate with node integration server.";
			}
			else if (nret == 44)
			{
				empty = "Not able to fetch license details. Please contact your administrator.";
			}
			else if (nret == 37)
			{
				empty = MessageStrings.GetString("LoginLib_NoLicensesAvailable", "There are currently no application licenses available");
			}
			else if (nret == 28)
			{
				empty = MessageStrings.GetString("ErrorConfiguration", "DbLogin configuration error, authentication type not allowed, contact administrator");
			}
			else if (nret == 4)
			{
				empty = MessageStrings.GetString("ErrorCommunication", "DbLogin communications error, error code " + nret);
			}
			else
			{
				empty = DbLoginIf.ConvertErrorToString(nret);
			}
			return empty;
		}

		/// <summary>
		/// Loads default resources only when neither a constructor nor a property setter supplied
		/// one. Connect calls this as its last step.
		/// </summary>
		private void InitailizeResources()
		{
			ResourceManager resource = UIStrings.Instance.GetResource();
			if (resource == null)
			{
				UIStrings.Instance.SetResource();
				m_uiresources = UIStrings.Instance.GetResource();
			}
			resource = MessageStrings.Instance.GetResource();
			if (resource == null)
			{
				MessageStrings.Instance.SetResource();
				m_messageresources = MessageStrings.Instance.GetResource();
			}
		}

		private string GetDefaultDomain(bool changeUser)
		{
			string[] userNameParts = GetUserName().Split('\\');
			if (userNameParts.Length == 2)
			{
				return userNameParts[0];
			}
			return Environment.UserDomainName;
		}

		/// <summary>
		/// Logs on without a dialog where possible and returns true on success; strerrmsg carries
		/// the reason on failure. Connect must have succeeded first. The username, when given,
		/// takes priority over sid; with neither, the current Windows token is used. When usegui is
		/// true, failures open the manual login dialog.
		/// </summary>
		public bool GrantSession(string username, string password, string sid, bool usegui, ref string strerrmsg)
		{
			int num = 0;
			int alllicount = 0;
			int concurrentlicount = 0;
			int num2 = 0;
			string text = "";
			string text2 = "";
			string text3 = username;
			string text4 = password;
			string text5 = sid;
			m_sid = 0;
			CurUserName = text3;
			// CurUserName and m_sid are reset before this check, so they change even when there is
			// no connection.
			if (!m_connected)
			{
				strerrmsg = MessageStrings.GetString("LoginLib_NoConnection", "Unable to authenticate, no connection established");
				return false;
			}
			if (!string.IsNullOrEmpty(text3))
			{
				int num3 = text3.LastIndexOf("\\");
				if (num3 < 0)
				{
					text2 = text3;
				}
				else
				{
					text = text3.Substring(0, num3);
					text2 = text3.Substring(num3 + 1);
				}
				if (string.IsNullOrEmpty(text))
				{
					// With no domain part, the account is treated as internal. num2 becomes 7 (all
					// three types) on success, or the server's allowed set on failure, for later
					// use by the dialog.
					num = DbLoginIf.DbCSInternalLogon(text3, text4);
					if (num == 0)
					{
						num2 = 7;
					}
					else
					{
						num2 = GetAllowTypes();
					}
					m_defaultlogintype = LoginTypes.INTERNAL;
				}
				else if (text == ".")
				{
					// A "." domain means a local Windows account, so only the bare name is sent to
					// the AD logon and later used for the application check.
					text3 = text2;
					num = DbLoginIf.DbCSADUPLogon(text3, text4);
					if (num == 0)
					{
						num2 = 7;
					}
					else
					{
						num2 = GetAllowTypes();
					}
					m_defaultlogintype = LoginTypes.WINDOWS;
				}
				else
				{
					num = DbLoginIf.DbCSADUPLogon(text3, text4);
					if (num == 0)
					{
						num2 = 7;
					}
					else
					{
						num2 = GetAllowTypes();
					}
					m_defaultlogintype = LoginTypes.WINDOWS;
				}
				// Code 28 ends the call here, on the username path only, even when usegui is true.
				if (num == 28)
				{
					strerrmsg = "DbLogin configuration error, authentication type not allowed, contact administrator";
					return false;
				}
			}
			else if (!string.IsNullOrEmpty(text5))
			{
				// Logs on with a SID string. The user name is then taken from the server only when
				// Windows logon is among the allowed types.
				num = DbLoginIf.DbCSSIDStrLogon(text5);
				if (num == 0)
				{
					num2 = 7;
				}
				else
				{
					num2 = GetAllowTypes();
				}
				if ((num2 & 1) > 0)
				{
					text3 = DbLoginFcnWrap.GetUserName();
					m_defaultlogintype = LoginTypes.WINDOWS;
				}
				else if ((num2 & 2) > 0)
				{
					m_defaultlogintype = LoginTypes.INTERNAL;
				}
			}
			else
			{
				// With no name and no SID, the call tries the current Windows token.
				num = DbLoginIf.DbCSADTokenLogon();
				if (num == 0)
				{
					num2 = 7;
				}
				else
				{
					num2 = GetAllowTypes();
				}
				if (num == 0)
				{
					m_defaultlogintype = LoginTypes.WINDOWS;
					text3 = Environment.UserDomainName + "\\" + Environment.UserName;
				}
				else
				{
					if ((num2 & 1) > 0)
					{
						text3 = Environment.UserName;
						m_defaultlogintype = LoginTypes.WINDOWS;
					}
					// When the server allows no logon type at all, there is nothing the dialog
					// could offer, so the call fails with a configuration message.
					if (num2 == 0)
					{
						strerrmsg = MessageStrings.GetString("ErrorConfiguration", "DbLogin configuration error, authentication type not allowed, contact administrator");
						return false;
					}
				}
			}
			if (num == 0)
			{
				m_LoginFailed = false;
				m_loggedon = true;
				// Guest sessions are checked against the "guest" user's XML instead of the
				// logged-on name. IsExistedApp can throw, and the exception reaches the caller.
				int num4 = IsExistedApp(IsGuestUser() ? "guest" : text3, usegui);
				// Without a GUI, only result 1 (the application is allowed in the current
				// environment) counts as success. Result 0 or -1 sets a message and returns false.
				if (!usegui)
				{
					if (num4 != 1)
					{
						m_LoginFailed = true;
						if (num4 == 0)
						{
							strerrmsg = MessageStrings.GetString("LoginLib_NotLicensed", "You are not authorised to run this application. Please contact your System Administrator");
						}
						else if (num4 == -1)
						{
							strerrmsg = MessageStrings.GetString("NotAuthoriseToRunApplication", "You are not authorised to run this application in the {0} environment", new string[1] { "default" });
						}
						return false;
					}
					return true;
				}
				// With a GUI, an application-check failure (result 0, or -1 after the user
				// declined to switch environment) reopens the login dialog so another account can
				// be tried.
				if (num4 != 1)
				{
					m_LoginFailed = true;
					if (num4 == 0)
					{
						strerrmsg = MessageStrings.GetString("LoginLib_NotLicensed", "You are not authorised to run this application. Please contact your System Administrator");
						MessageBox.Show(strerrmsg, MessageStrings.GetString("LoginLib_AuthenticateFail_Title", "DbLogin Authenticate"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					int num5 = DbLIManualInterventionLogon(text3, "", num2, ref alllicount, ref concurrentlicount, ref strerrmsg);
					// The dialog returns -1, 0 or 1 when it is cancelled, fails or errors, and a
					// SID value otherwise. In those three cases the open logon is closed before
					// returning false.
					if (num5 >= -1 && num5 <= 1)
					{
						if (m_loggedon)
						{
							DbLoginIf.DbCSLogoff();
							m_loggedon = false;
						}
						return false;
					}
				}
				return true;
			}
			// The message is built first, so the non-GUI path returns it. The GUI path clears it
			// and lets the dialog fill it.
			strerrmsg = GetErrorMessage(num);
			if (!usegui)
			{
				return false;
			}
			strerrmsg = "";
			int num6 = DbLIManualInterventionLogon(text3, "", num2, ref alllicount, ref concurrentlicount, ref strerrmsg);
			if (num6 >= -1 && num6 <= 1)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Only a wrapper result of exactly 1 counts as a guest user.
		/// </summary>
		public bool IsGuestUser()
		{
			int guestStatus = DbLoginFcnWrap.IsGuestUser();
			if (guestStatus != 1)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Asks for the user's XML with a 32000-character buffer. If the call returns 13, it
		/// retries once with the size reported back in capacity. Any exception yields false.
		/// </summary>
		private bool IsUserExisted(string username)
		{
			bool result = false;
			int returnCode = -1;
			StringBuilder stringBuilder = new StringBuilder(32000);
			int capacity = stringBuilder.Capacity;
			try
			{
				returnCode = DbLoginIf.DbCSGetUserXML(username, stringBuilder, ref capacity);
				if (returnCode == 13)
				{
					stringBuilder = new StringBuilder(capacity);
					returnCode = DbLoginIf.DbCSGetUserXML(username, stringBuilder, ref capacity);
				}
				if (returnCode == 0)
				{
					result = true;
				}
			}
			catch
			{
			}
			return result;
		}

		public string GetSID()
		{
			return DbLoginFcnWrap.GetSID();
		}

		public string GetUserDataField(string name)
		{
			return GetUserDataField(name, 64);
		}

		public string GetUserDataField(string name, int nlen)
		{
			return DbLoginFcnWrap.GetUserDataField(name, nlen);
		}

		public string GetUserDataField(string envname, string appname, string name)
		{
			return GetUserDataField(envname, appname, name, 64);
		}

		/// <summary>
		/// Servers below version 2 ignore envname and appname, and the lookup goes by field name
		/// only.
		/// </summary>
		public string GetUserDataField(string envname, string appname, string name, int nlen)
		{
			string fieldValue = string.Empty;
			if (m_version >= 2)
			{
				fieldValue = DbLoginFcnWrap.GetUserDataField(envname, appname, name, nlen);
			}
			else
			{
				fieldValue = DbLoginFcnWrap.GetUserDataField(name, nlen);
			}
			return fieldValue;
		}

		public string GetUserName()
		{
			// Asks the server for the name only while connected and logged on; otherwise it
			// returns the locally recorded CurUserName. A null result becomes "".
			string userName = ((!(m_connected & m_loggedon)) ? CurUserName : DbLoginFcnWrap.GetUserName());
			if (userName != null)
			{
				return userName;
			}
			return "";
		}

		/// <summary>
		/// Each step has its own try block, so a failed logoff does not prevent the disconnect or
		/// StopIF. Errors are only written to the console.
		/// </summary>
		public void EndSession()
		{
			try
			{
				if (m_loggedon)
				{
					DbLoginIf.DbCSLogoff();
					m_loggedon = false;
				}
			}
			catch (Exception ex)
			{
				Console.Write("dblogin logging off " + ex.ToString());
			}
			try
			{
				if (m_connected)
				{
					DbLoginIf.DisconnectFromDbLoginServer();
					m_connected = false;
				}
			}
			catch (Exception ex2)
			{
				Console.Write("dblogin disconnect " + ex2.ToString());
			}
			try
			{
				DbLoginIf.StopIF();
			}
			catch (Exception ex3)
			{
				Console.Write("dblogin stop " + ex3.ToString());
			}
		}

		/// <summary>
		/// Steps must run in order: StartIF, ConnectToDbLoginServer, SetClientID, then the version
		/// read and the resource defaults. The session counts as connected only after all of the
		/// first three succeed.
		/// </summary>
		public bool Connect(string servername, string port, uint cal, uint key, ref string strerrmsg)
		{
			if (string.IsNullOrEmpty(servername) || string.IsNullOrEmpty(port))
			{
				strerrmsg = MessageStrings.GetString("LoginLib_IncompleteServerDetails", "Incomplete DbLogin server details provided");
				return false;
			}
			try
			{
				DbLoginIf.StartIF();
			}
			catch (Exception ex)
			{
				strerrmsg = "DbLogin StartIF Failed. " + ex.Message;
				return false;
			}
			int connectResult = DbLoginIf.ConnectToDbLoginServer(servername, port);
			// Here a return of 0 means the connection failed, unlike the native calls elsewhere in
			// this class, where 0 means success.
			if (connectResult == 0)
			{
				m_loggedOntoDbLogin = false;
				strerrmsg = MessageStrings.GetString("LoginLib_UnableToConnectToServer", "Unable to connect to DbLogin server {0}:{1}, contact administrator", new string[2] { servername, port });
				return false;
			}
			m_loggedOntoDbLogin = true;
			int setClientIdResult = DbLoginIf.SetClientID(cal, key);
			if (setClientIdResult != 0)
			{
				strerrmsg = MessageStrings.GetString("ErrorSetClientID", "Client side DbLogin set client ID failed");
				return false;
			}
			m_server = servername;
			m_port = port;
			m_connected = true;
			// If the version cannot be read, m_version keeps its previous value, which is 1 for a
			// new Session.
			try
			{
				m_version = DbLoginIf.DbCSGetServerVer();
			}
			catch
			{
			}
			InitailizeResources();
			return true;
		}

		public int DbLIManualInterventionLogon(string username, string password, ref int sidversion, ref int sidlength, ref string strerrmsg)
		{
			// Uses the server's current allowed logon types as the dialog's options.
			int availabletypes = GetAllowTypes();
			return DbLIManualInterventionLogon(username, password, availabletypes, ref sidversion, ref sidlength, ref strerrmsg);
		}

		/// <summary>
		/// Shows LoginForm repeatedly until a logon succeeds, the user closes it, an error ends it
		/// or 5 failures occur. availabletypes selects internal (2), Windows (1) and
		/// current-Windows-user (4) logon. sidversion and sidlength receive DbCSGetSID output. The
		/// return value follows the m_sid convention, and the result is also stored in m_sid.
		/// </summary>
		public int DbLIManualInterventionLogon(string username, string password, int availabletypes, ref int sidversion, ref int sidlength, ref string strerrmsg)
		{
			m_sid = 0;
			LoginForm loginForm = new LoginForm();
			string[] array = GetUserName().Split('\\');
			if (array.Length == 2)
			{
				loginForm.DefaultDomain = array[0];
				loginForm.UserName = array[1];
			}
			else
			{
				loginForm.DefaultDomain = Environment.UserDomainName;
				loginForm.UserName = username;
			}
			loginForm.CurrLanguage = m_CurrLanguage;
			// 0 would disable every option, so all three types are offered instead.
			if (availabletypes == 0)
			{
				availabletypes = 7;
			}
			CurUserName = username;
			int num = 0;
			// num counts failed attempts and num2 is the limit. The fifth failure returns -1 with
			// the maximum re-attempts message.
			int num2 = 5;
			int num3 = 0;
			bool flag = false;
			strerrmsg = "";
			while (true)
			{
				if (num != 0)
				{
					// flag is set after an application-check failure, so the next pass skips the
					// generic password-failure box.
					if (!flag)
					{
						MessageBox.Show(MessageStrings.GetString("LoginLib_FailMessageBox_AuthenticationFailed", "User name/password authentication failed."), MessageStrings.GetString("LoginLib_AuthenticateFail_Title", "DbLogin Authenticate"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					flag = false;
					// The allowed types are fetched again before each retry so the dialog reflects
					// the server's current settings.
					availabletypes = GetAllowTypes();
				}
				loginForm.AllowCurrentWindowsUser((availabletypes & 4) != 0);
				loginForm.ShowDialog();
				if (!loginForm.OKProcess)
				{
					break;
				}
				// An earlier logon from GrantSession or a previous pass is closed before a new
				// attempt, so only one logon is open at a time.
				if (m_loggedon)
				{
					num3 = DbLoginIf.DbCSLogoff();
					m_loggedon = false;
				}
				username = loginForm.UserName;
				password = loginForm.Password;
				// The form's password is cleared right after it is read, so a redisplayed dialog
				// starts with an empty password field.
				loginForm.Password = "";
				CurUserName = username;
				if (loginForm.UseCurrentWindowsUser)
				{
					num3 = DbLoginIf.DbCSADTokenLogon();
					username = Environment.UserDomainName + "\\" + Environment.UserName;
					m_defaultlogintype = LoginTypes.CURRENTWINDOWSUSER;
				}
				else
				{
					// A name without a backslash is tried as an internal account first when
					// internal logon is allowed.
					if ((availabletypes & 2) != 0 && !username.Contains("\\"))
					{
						num3 = DbLoginIf.DbCSInternalLogon(username, password);
						// Codes 52 and 50 lead to the password-change dialog. Completing it counts
						// as a successful logon (num3 = 0); declining or cancelling returns -1 at
						// once.
						if (num3 == 52)
						{
							MessageBox.Show(MessageStrings.GetString("InvalidPassword"), MessageStrings.GetString("LoginLib_AuthenticateFail_Title", "DbLogin Authenticate"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							if (!ChangePassword(username))
							{
								m_sid = -1;
								return m_sid;
							}
							num3 = 0;
						}
						else if (num3 == 50)
						{
							DialogResult dialogResult = MessageBox.Show(MessageStrings.GetString("MustChangePassword"), MessageStrings.GetString("LoginLib_AuthenticateFail_Title", "DbLogin Authenticate"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
							if (dialogResult == DialogResult.Yes)
							{
								if (!ChangePassword(username))
								{
									m_sid = -1;
									return m_sid;
								}
								num3 = 0;
							}
							else
							{
								m_sid = -1;
								return m_sid;
							}
						}
						else if (num3 == 51)
						{
							strerrmsg = MessageStrings.GetString("ErrorAccountLocked");
							m_sid = -1;
							return m_sid;
						}
						else if (num3 == 0)
						{
							m_defaultlogintype = LoginTypes.INTERNAL;
						}
						else if (num3 == 38)
						{
							strerrmsg = MessageStrings.GetString("LoginLib_NotLicensed", "You are not licensed to run application");
							return 0;
						}
						else if (num3 == 39)
						{
							strerrmsg = "You have not connected to the licence server for 3 days. Please connect your integration server to the license server.";
							return 0;
						}
						else if (num3 == 40)
						{
							strerrmsg = "Your license has expired";
							return 0;
						}
						else if (num3 == 41)
						{
							strerrmsg = "Generation date id greater then current date. Your license has expired.";
							return 0;
						}
						else if (num3 == 42)
						{
							strerrmsg = "License Activation file not found.";
							return 0;
						}
						else if (num3 == 43)
						{
							strerrmsg = "Failed to communicate with node integration server.";
							return 0;
						}
						else if (num3 == 44)
						{
							strerrmsg = "Not able to fetch license details. Please contact your administrator.";
							return 0;
						}
					}
					else
					{
						// 47 marks "internal not tried" so that the Windows attempt below runs. If
						// Windows logon is not allowed either, the code falls to the generic
						// failure branch.
						num3 = 47;
					}
					// Falls back to Windows logon unless the internal attempt succeeded or hit a
					// licence code 37 or 38.
					if (num3 != 0 && num3 != 37 && num3 != 38 && (availabletypes & 1) != 0)
					{
						if (!username.Contains("\\"))
						{
							username = loginForm.DefaultDomain + "\\" + username;
						}
						num3 = DbLoginIf.DbCSADUPLogon(username, password);
						if (num3 == 0)
						{
							m_defaultlogintype = LoginTypes.WINDOWS;
						}
					}
				}
				// Communication, data, memory and licence errors end the dialog with 0 and a
				// message and are not counted as retries.
				if (num3 == 19)
				{
					strerrmsg = MessageStrings.GetString("ParamNotFound", "DbLogin reported data error, error code " + num3 + ", contact administrator");
					return 0;
				}
				if (num3 == 4)
				{
					strerrmsg = MessageStrings.GetString("ErrorCommunication", "Communications error, contact administrator");
					return 0;
				}
				if (num3 == 1)
				{
					strerrmsg = MessageStrings.GetString("OutOfMemory", "Out of memory error, contact administrator");
					return 0;
				}
				if (num3 == 38)
				{
					strerrmsg = MessageStrings.GetString("LoginLib_NotLicensed", "You are not licensed to run application");
					return 0;
				}
				if (num3 == 39)
				{
					strerrmsg = "You have not connected to the licence server for 3 days. Please connect your integration server to the license server.";
					return 0;
				}
				if (num3 == 40)
				{
					strerrmsg = "Your license has expired";
					return 0;
				}
				if (num3 == 41)
				{
					strerrmsg = "Generation date id greater then current date. Your license has expired.";
					return 0;
				}
				if (num3 == 42)
				{
					strerrmsg = "License Activation file not found.";
					return 0;
				}
				if (num3 == 43)
				{
					strerrmsg = "Failed to communicate with node integration server.";
					return 0;
				}
				if (num3 == 44)
				{
					strerrmsg = "Not able to fetch license details. Please contact your administrator.";
					return 0;
				}
				if (num3 == 37)
				{
					strerrmsg = MessageStrings.GetString("TokenLimitReached", "There are currently no application licenses available");
					return 0;
				}
				// Only the configuration error returns -1 here, which the callers treat like a
				// failed logon.
				if (num3 == 28)
				{
					strerrmsg = MessageStrings.GetString("ErrorConfiguration", "DbLogin configuration error, authentication type not allowed, contact administrator");
					return -1;
				}
				if (num3 == 0)
				{
					// The password is kept in CurPassword only after a successful logon.
					CurPassword = password;
					m_loggedon = true;
					m_LoginFailed = false;
					// A successful logon must still pass the application check. A failed check
					// counts as an attempt and shows the dialog again.
					int num4 = IsExistedApp(IsGuestUser() ? "guest" : username, true);
					if (num4 != 1)
					{
						if (num4 == 0)
						{
							MessageBox.Show(MessageStrings.GetString("LoginLib_NotLicensed", "You are not authorised to run this application. Please contact your System Administrator"), MessageStrings.GetString("LoginLib_AuthenticateFail_Title", "DbLogin Authenticate"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							DbLoginIf.DbCSLogoff();
						}
						flag = true;
						m_LoginFailed = true;
						loginForm.OKProcess = false;
						num++;
						if (num == num2)
						{
							m_sid = -1;
							strerrmsg = MessageStrings.GetString("LoginLib_MaxReAttemptsExceeded", "Authentication failed, maximum number of re-attempts exceeded");
							return m_sid;
						}
						loginForm.TrySetActiveControl();
						try
						{
							updateStatus(MessageStrings.GetString("NotLoggedIn"));
						}
						catch
						{
						}
						continue;
					}
					int sid = 0;
					int userDataLen = 64;
					// Fetches the SID for the new logon with a 64-character user-data length. The
					// SID value becomes the return value.
					num3 = DbLoginIf.DbCSGetSID(ref sidversion, ref sidlength, ref sid, userDataLen);
					if (num3 != 0)
					{
						strerrmsg = MessageStrings.GetString("ErrorAccessSID", "DbLogin error accessing SID, error code " + num3);
						return 0;
					}
					m_sid = sid;
					loginForm.Close();
					return m_sid;
				}
				else if (num3 == 4)
				{
					m_sid = 0;
					strerrmsg = MessageStrings.GetString("AuthenticationFailed", "DbLogin authentication failed, error code " + num3);
					loginForm.Close();
					return m_sid;
				}
				else
				{
					// Any other nonzero code is a failed attempt: it is counted, the form is reset
					// for another try and the status text is updated.
					m_LoginFailed = true;
					loginForm.OKProcess = false;
					num++;
					if (num == num2)
					{
						m_sid = -1;
						strerrmsg = MessageStrings.GetString("LoginLib_MaxReAttemptsExceeded", "Authentication failed, maximum number of re-attempts exceeded");
						return m_sid;
					}
					loginForm.TrySetActiveControl();
					// The handler call is guarded, so having no subscriber (a null delegate) or a
					// failing handler does not end the loop.
					try
					{
						updateStatus(MessageStrings.GetString("NotLoggedIn", "Not Logged In"));
					}
					catch
					{
					}
					continue;
				}
			}
			// Reached when the user closes the dialog. That gives -1 if the last attempt failed,
			// and 1 if no attempt was made or none failed.
			if (m_LoginFailed)
			{
				m_sid = -1;
			}
			else
			{
				m_sid = 1;
			}
			loginForm.Close();
			return m_sid;
		}

		/// <summary>
		/// Returns "Live" if the call fails or the server returns an error. It uses the same
		/// 32000-character buffer and single retry on code 13 as the other XML reads.
		/// </summary>
		public string GetCurDefaultEnv()
		{
			string defaultEnv = "Live";
			try
			{
				int returnCode = -1;
				StringBuilder stringBuilder = new StringBuilder(32000);
				int capacity = stringBuilder.Capacity;
				returnCode = DbLoginIf.DbCSGetCurUserDefaultEnvironment(stringBuilder, ref capacity);
				if (returnCode == 13)
				{
					stringBuilder = new StringBuilder(capacity);
					returnCode = DbLoginIf.DbCSGetCurUserDefaultEnvironment(stringBuilder, ref capacity);
				}
				if (returnCode != 0)
				{
					throw new Exception(DbLoginIf.ConvertErrorToString(returnCode));
				}
				defaultEnv = stringBuilder.ToString();
			}
			catch (Exception)
			{
			}
			return defaultEnv.Trim();
		}

		/// <summary>
		/// Same buffer and retry pattern as GetCurDefaultEnv, and the same "Live" fallback on any
		/// failure.
		/// </summary>
		public string GetCurEvn()
		{
			string curEnv = "Live";
			try
			{
				int returnCode = -1;
				StringBuilder stringBuilder = new StringBuilder(32000);
				int capacity = stringBuilder.Capacity;
				returnCode = DbLoginIf.DbCSGetCurEnvironment(stringBuilder, ref capacity);
				if (returnCode == 13)
				{
					stringBuilder = new StringBuilder(capacity);
					returnCode = DbLoginIf.DbCSGetCurEnvironment(stringBuilder, ref capacity);
				}
				if (returnCode != 0)
				{
					throw new Exception(DbLoginIf.ConvertErrorToString(returnCode));
				}
				curEnv = stringBuilder.ToString();
			}
			catch (Exception)
			{
			}
			return curEnv.Trim();
		}

		/// <summary>
		/// Returns the user's language for evnName, or "" when the call fails.
		/// </summary>
		public string GetCurLanguage(string evnName)
		{
			string language = "";
			try
			{
				int returnCode = -1;
				StringBuilder stringBuilder = new StringBuilder(32000);
				int capacity = stringBuilder.Capacity;
				returnCode = DbLoginIf.DbCSGetCurUserLanguage(evnName, stringBuilder, ref capacity);
				if (returnCode == 13)
				{
					stringBuilder = new StringBuilder(capacity);
					returnCode = DbLoginIf.DbCSGetCurUserLanguage(evnName, stringBuilder, ref capacity);
				}
				if (returnCode != 0)
				{
					throw new Exception(DbLoginIf.ConvertErrorToString(returnCode));
				}
				language = stringBuilder.ToString();
			}
			catch (Exception)
			{
			}
			// An empty value or "UseWindowsDefault" both return "", which leaves the choice to the
			// caller.
			if (language == "" || language == "UseWindowsDefault")
			{
				language = "";
			}
			else if (GetCurEvn() != evnName && language != Thread.CurrentThread.CurrentUICulture.Name)
			{
				// For an environment other than the current one, the thread's UI culture name
				// replaces a stored language that differs from it.
				language = Thread.CurrentThread.CurrentUICulture.Name;
			}
			return language.Trim();
		}

		/// <summary>
		/// arrLanguage is a comma list of code^name pairs. With "en-GB^English,fr-FR^French" and
		/// language "fr-FR", the result is "French". No match returns "".
		/// </summary>
		public string GetLanguageName(string language, string arrLanguage)
		{
			string[] languageEntries = arrLanguage.Split(',');
			string[] entriesToSearch = languageEntries;
			foreach (string languageEntry in entriesToSearch)
			{
				string[] entryParts = languageEntry.Split('^');
				if (entryParts[0] == language)
				{
					return entryParts[1].Trim();
				}
			}
			return "";
		}

		public string GetStartupEnvironment()
		{
			return m_strStartUpEnv;
		}

		/// <summary>
		/// Builds a one-line licence summary from the JSON returned by the configured server's
		/// /api/license/512 path. Whenever the request fails or the response code is 350, the
		/// result is a summary with zero counts and the "pages/documents" unit.
		/// </summary>
		public string GetDocCount()
		{
			string setting = RegEdit.GetSetting("HKEY_LOCAL_MACHINE\\Software\\ElviRa\\DbCapture\\Settings", "NisServer", "http://localhost:80");
			string setting2 = RegEdit.GetSetting("HKEY_LOCAL_MACHINE\\Software\\ElviRa\\DbCapture\\Settings", "DisableCertificateVerification", "false");
			// The setting counts as true for "TRUE" in any letter case or for "1". A missing value
			// falls back to "false".
			bool skipCertificateVerification = !string.IsNullOrEmpty(setting2) && (setting2.ToUpper() == "TRUE" || setting2 == "1");
			string empty = null;
			string text2 = null;
			string text3 = "pages/documents";
			string text4 = "/api/license/512";
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			try
			{
				if (setting != null)
				{
					string uriString = setting + text4;
					HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(uriString);
					if (skipCertificateVerification)
					{
						// When the setting is true, this request accepts any server certificate.
						httpWebRequest.ServerCertificateValidationCallback = (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) => true;
					}
					HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
					string url = new StreamReader(httpWebResponse.GetResponseStream()).ReadToEnd();
					JObject jObject = JObject.Parse(url);
					num4 = Convert.ToInt32(jObject["code"]);
					if (num4 != 350)
					{
						num = Convert.ToInt32(jObject["result"]["usedCount"]);
						num2 = Convert.ToInt32(jObject["result"]["countValueWithTopup"]);
						text2 = Convert.ToString(jObject["result"]["countType"]);
						string text5 = Convert.ToString(jObject["result"]["expirationDate"]);
						// Remaining count = total with top-ups minus used. For example, 10000 and
						// 2500 give 7500, printed as "10,000" and "7,500" by the invariant N0
						// format.
						num3 = num2 - num;
						// countType "0" labels the counts as pages; any other value labels them as
						// documents.
						if (text2 == "0")
						{
							text3 = "pages";
						}
						else
						{
							text3 = "documents";
						}
						empty = "Licensed for \t" + num2.ToString("N0", CultureInfo.InvariantCulture) + " " + text3 + " | \t" + num3.ToString("N0", CultureInfo.InvariantCulture) + " " + text3 + " remaining | License renewal due \t" + text5.Replace('-', '/');
					}
					else
					{
						empty = "Licensed for \t" + num2 + " " + text3 + " | \t" + num3 + " " + text3 + " remaining";
					}
				}
				else
				{
					empty = "Licensed for \t" + num2 + " " + text3 + " | \t" + num3 + " " + text3 + " remaining";
				}
			}
			catch (Exception)
			{
				empty = "Licensed for \t" + num2 + " " + text3 + " | \t" + num3 + " " + text3 + " remaining";
			}
			return empty;
		}

		/// <summary>
		/// Returns 1 when the user may run this application in the current or a newly chosen
		/// environment, 0 when no environment grants it, and -1 when access is refused or declined.
		/// A read or environment-switch error from the server throws.
		/// </summary>
		private int IsExistedApp(string userName, bool busegui)
		{
			m_strStartUpEnv = string.Empty;
			string empty = string.Empty;
			XmlNodeList xmlNodeList = null;
			int num = -1;
			XmlDocument xmlDocument = new XmlDocument();
			int num2 = -1;
			StringBuilder stringBuilder = new StringBuilder(32000);
			int capacity = stringBuilder.Capacity;
			num2 = DbLoginIf.DbCSGetUserXML(userName, stringBuilder, ref capacity);
			if (num2 == 13)
			{
				stringBuilder = new StringBuilder(capacity);
				num2 = DbLoginIf.DbCSGetUserXML(userName, stringBuilder, ref capacity);
			}
			if (num2 != 0)
			{
				throw new Exception(DbLoginIf.ConvertErrorToString(num2));
			}
			empty = stringBuilder.ToString();
			xmlDocument.LoadXml(empty);
			string curEvn = GetCurEvn();
			List<string> list = new List<string>();
			// Each child of a USERDATA node is an environment. Its name is kept when the
			// environment lists this application.
			xmlNodeList = xmlDocument.DocumentElement.SelectNodes("USERDATA");
			if (xmlNodeList != null)
			{
				foreach (XmlNode item in xmlNodeList)
				{
					foreach (XmlNode childNode in item.ChildNodes)
					{
						if (ExistApplicationNameInEnvironmentNode(childNode))
						{
							list.Add(childNode.Name);
						}
					}
				}
			}
			DialogResult dialogResult;
			frmChangeEnvironment frmChangeEnvironment;
			// The 0 case returns 0. Every other count goes to default, which first accepts the
			// current environment if it is in the list.
			switch (list.Count)
			{
			default:
				if (list.Contains(curEvn))
				{
					m_strStartUpEnv = curEvn;
					num = 1;
					break;
				}
				// Without a GUI, the user cannot be offered another environment, so the result is
				// -1.
				if (!busegui)
				{
					return -1;
				}
				if (list.Count == 1)
				{
					dialogResult = MessageBox.Show(string.Format(MessageStrings.GetString("NotAuthoriseToRunApplication1"), list[0]), MessageStrings.GetString("LoginLib_AuthenticateFail_Title", "DbLogin Authenticate"), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
					if (dialogResult == DialogResult.OK)
					{
						// After the user agrees, the server's current environment is switched to
						// the only permitted one, and that environment becomes the start-up
						// environment.
						num2 = DbLoginIf.DbCSSetCurEnvironment(list[0]);
						if (num2 != 0)
						{
							throw new Exception(DbLoginIf.ConvertErrorToString(num2));
						}
						ChangeEnvironment(list[0]);
						num = 1;
					}
					else
					{
						num = -1;
					}
					break;
				}
				// With several permitted environments, the user picks one in frmChangeEnvironment.
				// Its ChangeEnvironment callback records the choice in m_strStartUpEnv.
				MessageBox.Show(string.Format(MessageStrings.GetString("NotAuthoriseToRunApplication"), curEvn), MessageStrings.GetString("LoginLib_AuthenticateFail_Title", "DbLogin Authenticate"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				frmChangeEnvironment = new frmChangeEnvironment(new Hashtable
				{
					{ "UserName", userName },
					{ "CurrEnv", list[0] },
					{ "DefaultEnv", curEvn },
					{ "AppName", Application.ProductName },
					{ "CurrLanguage", m_CurrLanguage }
				});
				frmChangeEnvironment.changeEnvironment = (ChangeEnvironment)Delegate.Combine(frmChangeEnvironment.changeEnvironment, new ChangeEnvironment(ChangeEnvironment));
				frmChangeEnvironment.ShowDialog();
				if (frmChangeEnvironment.DialogResult == DialogResult.OK)
				{
					num = 1;
				}
				else
				{
					num = -1;
				}
				break;
			case 0:
				num = 0;
				break;
			}
			return num;
		}

		private void ChangeEnvironment(string EvnName)
		{
			m_strStartUpEnv = EvnName;
		}

		/// <summary>
		/// Compares child names in lower case, so nodeName must be given in lower case to match.
		/// </summary>
		private bool DoesAppListContain(XmlNode envNode, string nodeName)
		{
			foreach (XmlNode childNode in envNode.ChildNodes)
			{
				if (childNode.Name.ToLower() == nodeName)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Decides, from the running product's name, which application node an environment must
		/// contain. Environments with no children never qualify.
		/// </summary>
		private bool ExistApplicationNameInEnvironmentNode(XmlNode envNode)
		{
			if (envNode.ChildNodes.Count == 0)
			{
				return false;
			}
			// These two products accept any non-empty environment.
			if (Application.ProductName.ToLower() == "dblogin admin console" || Application.ProductName.ToLower() == "green meter console")
			{
				return true;
			}
			if (Application.ProductName.ToLower() == "blob type manager" || Application.ProductName.ToLower() == "dbquery" || Application.ProductName.ToLower() == "failed entry manager" || Application.ProductName.ToLower() == "dbarchive index manager" || Application.ProductName.ToLower() == "dbdeposit client" || Application.ProductName.ToLower() == "dbarchive export" || Application.ProductName.ToLower() == "contactsdb")
			{
				return DoesAppListContain(envNode, "dbarchive");
			}
			if (Application.ProductName.ToLower() == "dbcapture admin" || Application.ProductName.ToLower() == "dbcapture export" || Application.ProductName.ToLower() == "dbcapture client")
			{
				return DoesAppListContain(envNode, "dbcapture");
			}
			if (Application.ProductName.ToLower() == "dbmailadmin")
			{
				return DoesAppListContain(envNode, "dbmail");
			}
			if (Application.ProductName.ToLower() == "dbfax")
			{
				return DoesAppListContain(envNode, "dbfax");
			}
			if (Application.ProductName.ToLower() == "dbscanner")
			{
				return DoesAppListContain(envNode, "dbscanner");
			}
			if (Application.ProductName.ToLower() == "v1connect")
			{
				return DoesAppListContain(envNode, "v1connect");
			}
			// Products not named above are checked against the dbauthorise node.
			return DoesAppListContain(envNode, "dbauthorise");
		}

		/// <summary>
		/// Reads the DbLogin password flags for userName in the "Live" environment. It returns an
		/// empty table when the call fails or returns no text. Each flag is true only when its
		/// element holds "1".
		/// </summary>
		public Hashtable GetUserSettingsByUserName(string userName)
		{
			Hashtable hashtable = new Hashtable();
			StringBuilder stringBuilder = new StringBuilder(32000);
			int capacity = stringBuilder.Capacity;
			int returnCode = DbLoginIf.DbCSGetUserAppSettingsXML(userName, "Live", "DbLogin", stringBuilder, ref capacity);
			if (returnCode == 13)
			{
				stringBuilder = new StringBuilder(capacity);
				returnCode = DbLoginIf.DbCSGetUserAppSettingsXML(userName, "Live", "DbLogin", stringBuilder, ref capacity);
			}
			if (returnCode == 0 && stringBuilder != null && !string.IsNullOrEmpty(stringBuilder.ToString()))
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.LoadXml(stringBuilder.ToString());
				XmlNodeList xmlNodeList = xmlDocument.SelectNodes("DbLogin/Passwords");
				foreach (XmlNode item in xmlNodeList)
				{
					hashtable.Add("NeverExpires", item["NeverExpires"] != null && item["NeverExpires"].InnerText == "1");
					hashtable.Add("MustChange", item["MustChange"] != null && item["MustChange"].InnerText == "1");
					hashtable.Add("CannotChange", item["CannotChange"] != null && item["CannotChange"].InnerText == "1");
					hashtable.Add("Date", (item["Date"] != null) ? item["Date"].InnerText : "");
				}
			}
			return hashtable;
		}

		/// <summary>
		/// Opens the password-change form for username and returns true only when it closes with
		/// OK.
		/// </summary>
		public bool ChangePassword(string username)
		{
			Hashtable hashtable = new Hashtable();
			hashtable.Add("UserName", username);
			hashtable.Add("CurrLanguage", m_CurrLanguage);
			frmChangePassword frmChangePassword = new frmChangePassword(hashtable);
			frmChangePassword.ShowDialog();
			if (frmChangePassword.DialogResult != DialogResult.OK)
			{
				return false;
			}
			return true;
		}

		public int GetAllowTypes()
		{
			// The initial 31 is overwritten by the server call.
			int connectionTypes = 31;
			int allowTypes = 0;
			connectionTypes = DbLoginIf.GetAllowedConnectionTypes();
			// Translates the server's connection bits into this class's masks. For example, a
			// server value of 28 (4, 8 and 16) gives 1 + 4 + 2 = 7. A server value of 4 alone
			// gives 0, because bit 4 counts only together with bit 8.
			if ((connectionTypes & 8) > 0)
			{
				allowTypes++;
			}
			if ((connectionTypes & 4) > 0 && (connectionTypes & 8) > 0)
			{
				allowTypes += 4;
			}
			if ((connectionTypes & 0x10) > 0)
			{
				allowTypes += 2;
			}
			return allowTypes;
		}
	}
}
