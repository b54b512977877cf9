/*
 * Shared helpers for configuration, an application-wide object store, bank filtering, date text
 * and CSV export. Both settings are read from configuration on each access.
 * Generic.LoadBankDetails reads the "BankData" entry of LocalCache, so that entry must be added
 * through AddObject before it is called. ExportHelper quotes every field, header included, writes
 * the text to a temporary file and returns that file's path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace FT.GenericBL
{
    public static class GenericConfigManager
    {
        public static string PG_CONN_STRING
        {
            get { return ConfigurationManager.ConnectionStrings["PG"].ConnectionString; }
        }

        /// <summary>The products whose users sign in through SSO, from the SSOProductList setting (comma separated).</summary>
        public static Dictionary<string, string> SSO_PRODUCT_LIST
        {
            get
            {
                // Entries are split on commas with empty ones dropped, then trimmed and
                // upper-cased, and duplicates are removed so that ToDictionary does not throw on a
                // repeated key. Each key maps to itself: " a, B ,,a" gives the keys A and B.
                return Convert.ToString(ConfigurationManager.AppSettings["SSOProductList"]).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(strProduct => strProduct.Trim().ToUpper()).Distinct().ToDictionary(strProduct => strProduct);
            }
        }
    }

    /// <summary>Objects kept for the application's life (the banks, from Global.asax).</summary>
    public static class LocalCache
    {
        /// <summary>
        /// The synchronized wrapper lets concurrent requests read and write entries; a key that was
        /// never added reads as null.
        /// </summary>
        private static Hashtable htObjects = Hashtable.Synchronized(new Hashtable());

        public static object GetObject(string strKey)
        {
            return htObjects[strKey];
        }

        public static void AddObject(string strKey, object objValue)
        {
            // Indexer assignment replaces an existing entry, where Hashtable.Add would throw on
            // the duplicate key.
            htObjects[strKey] = objValue;
        }
    }

    public static class Generic
    {
        /// <summary>The cached banks that belong to the given managers.</summary>
        public static DataTable LoadBankDetails(List<string> lstManagers)
        {
            DataTable dtAllBanks = (DataTable)LocalCache.GetObject("BankData");
            // Clone copies only the schema, so the result has the cached table's columns and
            // starts with no rows; ImportRow then copies the matching rows in.
            DataTable dtBanks = dtAllBanks.Clone();
            foreach (DataRow drBank in dtAllBanks.Rows)
            {
                // The match is exact and case-sensitive on the text of sManagerId; a DBNull
                // manager becomes "" through Convert.ToString.
                if (lstManagers.Contains(Convert.ToString(drBank["sManagerId"])))
                {
                    dtBanks.ImportRow(drBank);
                }
            }
            return dtBanks;
        }

        /// <summary>A date picker's text as dd/MM/yyyy.</summary>
        public static string ToDate(string strDate)
        {
            // Text that does not parse throws FormatException. The "/" in the format is the
            // current culture's date separator, so a culture with another separator writes that
            // character instead.
            return Convert.ToDateTime(strDate).ToString("dd/MM/yyyy");
        }
    }

    public static class ExportHelper
    {
        /// <summary>Writes the table to a new CSV file and returns its path.</summary>
        public static string ExportDataToCSVFile(DataTable dtData)
        {
            StringBuilder sbCSV = new StringBuilder();
            // The header row is the column names, each quoted by CSVField like the data.
            sbCSV.AppendLine(string.Join(",", dtData.Columns.Cast<DataColumn>().Select(dcColumn => CSVField(dcColumn.ColumnName))));
            foreach (DataRow drRow in dtData.Rows)
            {
                // Convert.ToString turns DBNull into "", so empty cells are written as "".
                sbCSV.AppendLine(string.Join(",", drRow.ItemArray.Select(objValue => CSVField(Convert.ToString(objValue)))));
            }
            // GetTempFileName creates an empty, uniquely named file in the temp folder, which
            // WriteAllText then overwrites; this method does not delete it.
            string strFilePath = Path.GetTempFileName();
            File.WriteAllText(strFilePath, sbCSV.ToString());
            return strFilePath;
        }

        private static string CSVField(string strValue)
        {
            // Inner quotes are doubled and the whole value is quoted, so commas and line breaks
            // stay inside one field: a"b becomes "a""b".
            return "\"" + strValue.Replace("\"", "\"\"") + "\"";
        }
    }
}
