/*
 * Shared services in several namespaces. LogWriter appends timestamped lines to one file per
 * module per day, two classes expose single app settings, and ResourceManager looks up localized
 * text and falls back to the input.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web;

namespace GenericDBManipulation
{
    /// <summary>Appends to the module's log file in the LogFolder setting (relative to the site's root).</summary>
    public static class LogWriter
    {
        /// <summary>
        /// One lock serves every writer in the process, so lines from concurrent requests are not
        /// interleaved in a file.
        /// </summary>
        private static readonly object objLock = new object();

        public static void WriteLog(string strPage, string strMethod, string strMessage, string strModule)
        {
            // Every exception, including one from a missing LogFolder setting, is swallowed by the
            // empty catch, so a logging failure never reaches the caller.
            try
            {
                // Path.Combine returns the setting unchanged when it is an absolute path.
                string strFolder = Path.Combine(HttpRuntime.AppDomainAppPath, ConfigurationManager.AppSettings["LogFolder"]);
                lock (objLock)
                {
                    Directory.CreateDirectory(strFolder);
                    // The file name is the module plus today's yyyyMMdd, so module PG gets one
                    // file a day. Each line is time | page | method | message.
                    File.AppendAllText(Path.Combine(strFolder, strModule + "_" + DateTime.Now.ToString("yyyyMMdd") + ".log"),
                        DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + " | " + strPage + " | " + strMethod + " | " + strMessage + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

namespace FT.DBManager
{
    public static class PGConfigManager
    {
        public static string PG_EXTERNAL_FUND_TRANSFER_STATUS
        {
            get { return ConfigurationManager.AppSettings["PGExternalFundTransferStatus"]; }
        }
    }
}

namespace iMobile
{
    public static class ConfigManager
    {
        public static string CSS_NETNET_FOLDER_PATH
        {
            get { return ConfigurationManager.AppSettings["CSSNetNetFolderPath"]; }
        }
    }
}

namespace FT.GridManager
{
    public static class ResourceManager
    {
        /// <summary>The text in the request's culture, from App_GlobalResources/CultureSpecificNames where it has one.</summary>
        public static string GetCultureSpecificNames(string strText)
        {
            // The lookup gives null for an unknown key, and ?? then returns the input text
            // unchanged.
            return Convert.ToString(HttpContext.GetGlobalResourceObject("CultureSpecificNames", strText) ?? strText);
        }
    }
}
