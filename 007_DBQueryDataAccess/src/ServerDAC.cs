/*
 * Holds the data access calls for an archive server connection and for the local settings around
 * it. Most methods wrap one DBCSArchiveLib, TiffLib, ImageHelperLib or Win32Lib call in the same
 * pattern: the exception goes to ExceptionHelper.ProcessException, it is rethrown when that
 * returns true, and otherwise the method returns 0. Other methods read and write SystemUtil
 * settings, such as the default server, the instance slots matched by server name and port, saved
 * search parameters and the busy flags of a target instance. GetTargetDirectory builds an export
 * folder from a field value and refuses any result that lands outside the chosen folder.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

using COA.Globalization;

using DBQuery.BusinessEntity;
using DBQuery.Common;
using DbImageViewer;
using COA.Infrastructure.Common.Exceptions;

namespace DBQuery.DataAccess
{
    public class ServerDAC
    {
        /// <summary>
        /// Reads the "Default Server" section. An unset port falls back to 31417, and an unset
        /// Connected value reads as 0.
        /// </summary>
        public Server GetDefault()
        {
            Server server = new Server();
            server.ServerName = SystemUtil.GetSettingString("Default Server", "Name", "");
            server.ServerPort = SystemUtil.GetSettingInt("Default Server", "Port", 31417);
            server.Connected = SystemUtil.GetSettingInt("Default Server", "Connected", 0);
            server.UserName = SystemUtil.GetSettingString("Default Server", "UserName", string.Empty);
            return server;
        }

        /// <summary>
        /// Appending string.Empty turns a null server name into an empty string before it is saved,
        /// while UserName is saved as given. Port and Connected are written as decimal text, which
        /// GetDefault reads back with GetSettingInt.
        /// </summary>
        public void UpdateDefault(Server server)
        {
            SystemUtil.SaveSetting("Default Server", "Name", server.ServerName + string.Empty);
            SystemUtil.SaveSetting("Default Server", "Port", server.ServerPort.ToString());
            SystemUtil.SaveSetting("Default Server", "Connected", server.Connected.ToString());
            SystemUtil.SaveSetting("Default Server", "UserName", server.UserName);
        }

        /// <summary>
        /// Returns the section name of the first instance slot whose stored server name and port
        /// both equal the given server's. The port compare is exact, so the same name on another
        /// port does not match.
        /// </summary>
        public string ServerAccountInstanceExists(Server server)
        {
            string sectionName = string.Empty;
            string aerver = string.Empty;
            int aport = 0;
            // InstanceSlots is read as one character per slot. A value of "13" makes the loop
            // check the sections "DbQueryInst\slot1" and "DbQueryInst\slot3", and an empty value
            // checks none.
            string slots = SystemUtil.GetSettingString("DbQueryInst", "InstanceSlots", string.Empty);
            int cntSlots = slots.Length;
            char[] charArray = slots.ToCharArray();
            for (int i = 0; i < charArray.Length; ++i)
            {
                sectionName = string.Format("{0}\\slot{1}", "DbQueryInst", charArray[i]);
                aerver = SystemUtil.GetSettingString(sectionName, "ServerName", string.Empty);
                // A slot without a stored port reads as -1, so it cannot match a server on any
                // non-negative port.
                aport = SystemUtil.GetSettingInt(sectionName, "ServerPort", -1);
                if (server.ServerName == aerver && server.ServerPort == aport)
                {
                    return sectionName;
                }
            }
            // Reached when no slot matches: the result is then an empty string, so callers can
            // tell that no instance matched.
            return string.Empty;
        }

        /// <summary>
        /// Yields true and the parsed number only when the section name is given and its
        /// DbQueryProgID setting is numeric. In every other case progId is 0 and the result is
        /// false.
        /// </summary>
        public bool GetDbQueryProgID(out int progId, string regSection)
        {
            string dbQueryProgID = string.Empty;
            if (string.IsNullOrEmpty(regSection))
            {
                progId = 0;
                return false;
            }

            dbQueryProgID = SystemUtil.GetSettingString(regSection, "DbQueryProgID", string.Empty);
            if (StringHelper.IsNumeric(dbQueryProgID))
            {
                progId = Convert.ToInt32(dbQueryProgID);
                return true;
            }
            else
            {
                progId = 0;
                return false;
            }
        }

        public int GetDirectDate(DateTime date)
        {
            // Only the day, month and year are handed to the native library, which computes the
            // server's date number. The time of day is ignored.
            return DBCSArchiveLib.DbCSGetDirectDate(date.Day, date.Month, date.Year);
        }

        public int GetDirectTime(DateTime date)
        {
            // Gives the seconds since midnight, from 0 to 86399. For example, 13:05:09 gives
            // 13*3600 + 5*60 + 9 = 47109.
            return (((date.Hour * 3600) + (date.Minute * 60)) + date.Second);
        }

        /// <summary>
        /// Returns the native connection handle, or 0 when a failure is swallowed by the catch
        /// block.
        /// </summary>
        public int DbCSConnect(Server server)
        {
            int serverHandle;
            try
            { 
                serverHandle = DBCSArchiveLib.DbCSConnect(server.ServerName, server.ServerPort);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                serverHandle = 0;
            }
            return serverHandle;
        }

        /// <summary>
        /// As in the other void wrappers here, a failure that ProcessException does not rethrow
        /// ends the call with no result for the caller to check.
        /// </summary>
        public void DbCSDisconnect(int connection)
        {
            try
            { 
                DBCSArchiveLib.DbCSDisconnect(connection);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
            }
        }

        /// <summary>
        /// Makes the same native call as ServerVersion below and handles failures the same way.
        /// </summary>
        public int DbCSServerVersion(int server)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSServerVersion(server);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int Lookup(int server, string resultFileName, string tagBuffer, int cmd)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSLookup(server, resultFileName, tagBuffer, cmd);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        /// <summary>
        /// failReason is passed by reference so the native logon can report back why it failed. The
        /// password is forwarded exactly as given.
        /// </summary>
        public int DbCSLogon(int server, string username, string password, ref int failReason)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSLogon(server, username, password, ref failReason);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        /// <summary>
        /// Logs on with a SID string instead of a user name and password. failReason is passed back
        /// the same way as in DbCSLogon.
        /// </summary>
        public int DbCSSIDLogon(int server, string sid, ref int failReason)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSSIDLogon(server, sid, ref failReason);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int DbCSLogoff(int server)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSLogoff(server);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        /// <summary>
        /// useAddDoc is an int forwarded unchanged, together with the result file name and the tag
        /// buffer.
        /// </summary>
        public int ServerValidate(int server, string resultFileName, string tagBuffer, int useAddDoc)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSServerValidate(server, resultFileName, tagBuffer, useAddDoc);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int ServerVersion(int server)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSServerVersion(server);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public void FreeBuffer(int buffer)
        {
            try
            {
                DBCSArchiveLib.DbCSFreeBuffer(buffer);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
            }
        }

        public void CreateBuffer(int buffer)
        {
            try
            {
                DBCSArchiveLib.DbCSCreateBuffer(buffer);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
            }
        }

        /// <summary>
        /// err is a buffer sized by the caller and passed to the native call, which can write text
        /// into it.
        /// </summary>
        public int GetBlobMineArray(int server, StringBuilder err)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSGetBLOBMimeArray(server, err);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        /// <summary>
        /// Takes no arguments, so whatever it counts is held by DBCSArchiveLib and not passed in by
        /// the caller.
        /// </summary>
        public int GetBlobMineArrayCount()
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.GetBLOBMimeArrayCount();
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        /// <summary>
        /// The read and write calls take only a file name. Any error text from the write lands in
        /// the caller's err buffer.
        /// </summary>
        public int EReadMineArrayFile(string fileName)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.EReadMimeArrayFile(fileName);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int EWriteMineArrayFile(string fileName, StringBuilder err)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.EWriteMimeArrayFile(fileName, err);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        /// <summary>
        /// extn is a buffer sized by the caller that the native call writes into for the given
        /// blobType.
        /// </summary>
        public int GetExtnFromBlobType(int blobType, StringBuilder extn)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.GetExtnFromBLOBType(blobType, extn);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int GetBMSName(int index, StringBuilder name)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.GetBMSName(index, name);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        /// <summary>
        /// The image conversions and the folder creation below use TiffLib and ImageHelperLib
        /// instead of DBCSArchiveLib, but they handle failures the same way.
        /// </summary>
        public int TiffSingleToMulti(string fileNames, string fileOut)
        {
            int returnCode;
            try
            {
                returnCode = TiffLib.Tiff_Singles_to_Multi(fileNames, fileOut);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int FaxToTif(string faxName, string tifName)
        {
            int returnCode;
            try
            {
                returnCode = TiffLib.Fax2Tif(faxName, tifName);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int MakeSureDirectoryPathExists(string path)
        {
            int returnCode;
            try
            {
                returnCode = ImageHelperLib.MakeSureDirectoryPathExists(path);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int HasServerDefFile(int server, string docTypeName)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSHasServerDefFile(server, docTypeName);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int MailBlob(int server, int blobHandle, string address, string subject, string message)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSEmailBLOB(server, blobHandle, address, subject, message);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        /// <summary>
        /// ClearBlobArray and AddBlobToArray change a list kept by DBCSArchiveLib, not by this
        /// class, which has no fields. FaxMultipleBlob and EMailMultipleBlob take no blob handle,
        /// unlike FaxBlob and MailBlob.
        /// </summary>
        public void ClearBlobArray()
        {
            try
            {
                DBCSArchiveLib.ClearBLOBArray();
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
            }
        }

        public void AddBlobToArray(int blobHandle)
        {
            try
            {
                DBCSArchiveLib.AddBLOBToArray(blobHandle);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
            }
        }

        public int FaxMultipleBlob(int server, string para, string message, StringBuilder errBuffer)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSFaxMultipleBLOB(server, para, message, errBuffer);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int FaxBlob(int server, int blobHandle, string faxName, string faxNumber, string company, string subject, string message, int rotation, string username)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSFaxBLOB(server, blobHandle, faxName, faxNumber, company, subject, message, rotation, username);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int EMailMultipleBlob(int server, string contactAddress, string subject, string message, StringBuilder errBuffer)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSEmailMultipleBLOB(server, contactAddress, subject, message, errBuffer);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public void SaveFieldSearchParams(string uniqueNo, string section, List<string> fieldNames, List<string> fieldOPs, List<string> fieldValues)
        {
            string orName = string.Empty;
            string orOP = string.Empty;
            string orStart = string.Empty;
            for (int i = 1; i <= fieldNames.Count; ++i)
            {
                orName = string.Format("S{0}F", (i - 1)).ToLower();
                orOP = string.Format("S{0}O", (i - 1)).ToLower();
                orStart = string.Format("S{0}V", (i - 1)).ToLower();
                string sectionName = string.Format("{0}\\{1}", section, uniqueNo);
                SystemUtil.SaveSetting(sectionName, orName, fieldNames[i - 1]);
                SystemUtil.SaveSetting(sectionName, orOP, fieldOPs[i - 1]);
                SystemUtil.SaveSetting(sectionName, orStart, fieldValues[i - 1]);
            }
        }

        public void SaveParams(string uniqueNo, string section, Server serverInfo, string docTypeName, string fieldName, string fieldValue)
        {
            string sectionName = string.Format("{0}\\{1}", section, uniqueNo);
            SystemUtil.SaveSetting(sectionName, "Name", serverInfo.ServerName);
            SystemUtil.SaveSetting(sectionName, "Port", serverInfo.ServerPort.ToString());
            SystemUtil.SaveSetting(sectionName, "UserName", serverInfo.UserName);
            // The password is kept encrypted for the current Windows user, never as plain text.
            SystemUtil.SaveSetting(sectionName, "Password", Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(serverInfo.Password ?? string.Empty), null, DataProtectionScope.CurrentUser)));
            SystemUtil.SaveSetting(sectionName, "Document", docTypeName);
            SystemUtil.SaveSetting(sectionName, "Field", fieldName);
            SystemUtil.SaveSetting(sectionName, "Value1", fieldValue);
        }

        /// <summary>
        /// Sends WM_APP_DEC with 24101722 as the first message value and uniqueNo as the second.
        /// The cast to int keeps only the low 32 bits, so 4294967297 arrives as 1.
        /// </summary>
        public int SendMessageDbQ(int dbQueryProgID, long uniqueNo)
        {
            return Win32Lib.SendMessageDbQ(dbQueryProgID, Win32Lib.WM_APP_DEC, 24101722, (int)uniqueNo);
        }

        /// <summary>
        /// Checks nine busy flags of the slot in a fixed order and returns the localized message of
        /// the last flag that is set, or an empty string when none is set. With QueryInProcess and
        /// FaxInProcess both set, the fax message wins because it is checked later.
        /// ViewerOptionsInProcess outranks all the other flags.
        /// </summary>
        public string TargetInstanceBusy(string slotRegName)
        {
            string retVal = string.Empty;
            bool queryInProcess = false;
            bool mailInProcess = false;
            bool faxInProcess = false;
            bool printJobInProcess = false;
            bool tagExportInProcess = false;
            bool saveAsInProcess = false;
            bool pageSetupInProcess = false;
            bool helpAboutInProcess = false;
            bool viewerOptionsInProcess = false;

            queryInProcess = SystemUtil.GetSettingBool(slotRegName, "QueryInProcess", false);
            if (queryInProcess)
            {
                retVal = MessageFactory.GetString("Query_In_Process");
            }
            mailInProcess = SystemUtil.GetSettingBool(slotRegName, "MailInProcess", false);
            if (mailInProcess)
            {
                retVal = MessageFactory.GetString("Mail_In_Process");
            }
            faxInProcess = SystemUtil.GetSettingBool(slotRegName, "FaxInProcess", false);
            if (faxInProcess)
            {
                retVal = MessageFactory.GetString("Fax_In_Process");
            }
            printJobInProcess = SystemUtil.GetSettingBool(slotRegName, "PrintJobInProcess", false);
            if (printJobInProcess)
            {
                retVal = MessageFactory.GetString("PrintJob_In_Process");
            }
            tagExportInProcess = SystemUtil.GetSettingBool(slotRegName, "TagExportInProcess", false);
            if (tagExportInProcess)
            {
                retVal = MessageFactory.GetString("Tag_Export_In_Process");
            }
            saveAsInProcess = SystemUtil.GetSettingBool(slotRegName, "SaveAsInProcess", false);
            if (saveAsInProcess)
            {
                retVal = MessageFactory.GetString("SaveAs_In_Process");
            }
            pageSetupInProcess = SystemUtil.GetSettingBool(slotRegName, "PageSetupInProcess", false);
            if (pageSetupInProcess)
            {
                retVal = MessageFactory.GetString("PageSetup_In_Process");
            }
            helpAboutInProcess = SystemUtil.GetSettingBool(slotRegName, "HelpAboutInProcess", false);
            if (helpAboutInProcess)
            {
                retVal = MessageFactory.GetString("HelpAbout_In_Process");
            }
            viewerOptionsInProcess = SystemUtil.GetSettingBool(slotRegName, "ViewerOptionsInProcess", false);
            if (viewerOptionsInProcess)
            {
                retVal = MessageFactory.GetString("ViewerOptions_In_Process");
            }

            return retVal;
        }

        public string GetUserName()
        {
            // The size goes in as the buffer capacity and comes back from Win32 GetUserName
            // counting the terminating null character, so only size - 1 characters are kept.
            StringBuilder buffer = new StringBuilder(1024);
            int size = buffer.Capacity;
            int returnCode = Win32Lib.GetUserName(buffer, ref size);
            return StringHelper.Left(buffer.ToString(), size - 1);
        }

        /// <summary>
        /// Posts the same message and values as SendMessageDbQ, including the same int cast of
        /// uniqueNo.
        /// </summary>
        public int PostMessage(int dbQueryProgID, long uniqueNo)
        {
            return Win32Lib.PostMessage(dbQueryProgID, Win32Lib.WM_APP_DEC, 24101722, (int)uniqueNo);
        }

        public void SaveDbQueryPath(string path)
        {
            SystemUtil.SaveSetting("Settings", "DbQuery Path", path);
        }

        public int ArchiveRetrieveMaxRows()
        {
            // Falls back to 4 when the setting is absent.
            return SystemUtil.GetSettingInt("Settings", "ArchiveRetrieveMaxRows", 4);
        }

        /// <summary>
        /// applicationName is passed straight to SystemUtil.GetSetting. GetTargetDirectory below
        /// passes null for it.
        /// </summary>
        public object GetCustomSetting(string applicationName, string section, string entry, object defaultValue)
        {
            return SystemUtil.GetSetting(applicationName, section, entry, defaultValue);
        }

        public void SaveCustomSetting(string applicationName, string section, string entry, object value)
        {
            SystemUtil.SaveCustomSetting(applicationName, section, entry, value);
        }

        public bool GetTargetDirectory(string selectedPath, DocumentType docType, Document doc, int selectedIdx, out string targetDir)
        {
            int selectedDirFormat = -1;
            string selectedDirField = string.Empty;
            Field selectedField = null;

            // The setting is unboxed with an int cast, so it must be stored as an integer. A
            // missing setting gives the default 0.
            selectedDirFormat = (int)SystemUtil.GetSetting(null, "Export", "DocDirStruct", 0);
            //no sub directory created
            if (selectedDirFormat == 0)
            {
                targetDir = selectedPath;
                return true;
            }
            //create directory using your field value
            selectedDirField = (string)SystemUtil.GetSetting(null, "Export", "DocDirFieldName", "BLOB");
            // When the lookup yields null, the folder is named from the index instead: selectedIdx
            // 3 gives "Doc3".
            selectedField = docType.Fields[selectedDirField];
            if (selectedField != null)
            {
                // The field value is joined as a relative name. A value such as "..\Other", or a
                // rooted path, would point outside selectedPath, which the check below catches.
                targetDir = System.IO.Path.Combine(selectedPath, doc.FieldValues[selectedField.FieldNum].Value);
            }
            else
            {
                targetDir = System.IO.Path.Combine(selectedPath, string.Format("Doc{0}", selectedIdx));
            }
            // A target outside the selected folder is not created. targetDir falls back to
            // selectedPath, and false tells the caller. For example, "C:\Export" joined with
            // "..\Other" resolves to "C:\Other" and is refused.
            if (!IsWithinDirectory(selectedPath, targetDir))
            {
                targetDir = selectedPath;
                return false;
            }
            if (!System.IO.Directory.Exists(targetDir))
            {
                System.IO.Directory.CreateDirectory(targetDir);
            }
            return true;
        }

        /// <summary>
        /// Makes both paths absolute, with an empty path standing for the current folder, then
        /// gives each exactly one trailing separator. As a result "C:\Export2" is not taken as
        /// inside "C:\Export", while "C:\Export" itself counts as inside. The compare ignores case.
        /// </summary>
        private static bool IsWithinDirectory(string basePath, string path)
        {
            char[] separators = { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar };
            string baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath).TrimEnd(separators) + System.IO.Path.DirectorySeparatorChar;
            string pathFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path).TrimEnd(separators) + System.IO.Path.DirectorySeparatorChar;
            return pathFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Forwards to Win32Lib.ShellExecute with para passed as an int. The native return value
        /// comes back unchanged unless a failure is swallowed.
        /// </summary>
        public int ShellExecute(int handle, string operation, string file, int para, string directory, int cmd)
        {
            int returnCode;
            try
            {
                returnCode = Win32Lib.ShellExecute(handle, operation, file, para, directory, cmd);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }
    }
}
