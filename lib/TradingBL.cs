/*
 * Trading types. Product reports the server's local time, ProductFactory holds one shared Product,
 * and TradebookManagers lists a manager and every manager under it with a recursive query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FT.DataManager;
using FT.GenericBL;

namespace FT.TradingBL
{
    public class Product
    {
        public DateTime GetCurrentDateTime()
        {
            return DateTime.Now;
        }
    }

    public static class ProductFactory
    {
        /// <summary>
        /// The static list is created once per application domain and holds a single Product.
        /// </summary>
        public static List<Product> ListProduct = new List<Product> { new Product() };
    }

    public class TradebookManagers
    {
        private string strManagerId;

        public TradebookManagers(string strManagerId)
        {
            this.strManagerId = strManagerId;
        }

        /// <summary>The manager and every manager under it.</summary>
        public List<string> GetAllChildManagers()
        {
            int intError = 0;
            string strMessage = "";
            List<string> lstManagers = new List<string>();
            DataFetcher dfManagers = new DataFetcher(GenericConfigManager.PG_CONN_STRING);
            // The recursive CTE starts at the given manager and keeps adding managers whose
            // sParentManagerId is already in the tree. If A is the parent of B and B of C, the
            // result is A, B, C. UNION drops duplicate rows, so a cycle of parents still ends.
            DataSet dsManagers = dfManagers.ExecuteDataSet("WITH RECURSIVE tblTree AS (SELECT sManagerId FROM tblManager WHERE sManagerId = '" + strManagerId.Replace("'", "''") +
                "' UNION SELECT m.sManagerId FROM tblManager m JOIN tblTree t ON m.sParentManagerId = t.sManagerId) SELECT sManagerId FROM tblTree", ref intError, ref strMessage);
            dfManagers.CloseConnection();
            // On failure the list stays empty and does not even contain the manager itself.
            if (intError == 0)
            {
                foreach (DataRow drManager in dsManagers.Tables[0].Rows)
                {
                    lstManagers.Add(Convert.ToString(drManager["sManagerId"]));
                }
            }
            return lstManagers;
        }
    }
}
