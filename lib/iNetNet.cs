/*
 * Session and SSO helpers. SessionManager returns the LoggedinUser stored under the "LoggedinUser"
 * session key, and CommonMethods.GetSessionId reads the user's SSO key from tblSSOSession.
 */
using System;
using System.Data;
using System.Web;
using FT.DataManager;
using FT.GenericBL;

namespace FT.iNetNet
{
    public class LoggedinUser
    {
        public string ManagerVersion { get; set; }
    }

    public static class SessionManager
    {
        /// <summary>The user that the sign-in put in the session.</summary>
        public static LoggedinUser GetLoggedinUser
        {
            // The cast gives null when the key is absent and throws InvalidCastException if
            // another type is stored there.
            get { return (LoggedinUser)HttpContext.Current.Session["LoggedinUser"]; }
        }
    }

    public static class CommonMethods
    {
        /// <summary>The SSO key that the sign-in recorded for the user, or "".</summary>
        public static string GetSessionId(string strUserId, string strGroupId, int intType)
        {
            int intError = 0;
            string strMessage = "";
            DataFetcher dfSession = new DataFetcher(GenericConfigManager.PG_CONN_STRING);
            // Quotes in both ids are doubled, so they stay inside their string literals.
            DataSet dsSession = dfSession.ExecuteDataSet("SELECT sSessionId FROM tblSSOSession WHERE sUserId = '" + strUserId.Replace("'", "''") +
                "' AND sGroupId = '" + strGroupId.Replace("'", "''") + "'", ref intError, ref strMessage);
            dfSession.CloseConnection();
            // With several matching rows, the first one returned is used. A query error and no
            // match both give "".
            if (intError == 0 && dsSession.Tables.Count > 0 && dsSession.Tables[0].Rows.Count > 0)
            {
                return Convert.ToString(dsSession.Tables[0].Rows[0]["sSessionId"]);
            }
            return "";
        }
    }
}
