/*
 * Payment constants and data access. FundsTransferBL maps the chosen bank to its master id through
 * the cached BankData table and builds an "Exec stp_GetFundsTransferReport" call, which
 * DataFetcher runs as CALL. It then returns the first result set. TrxnType filters a transaction
 * table by type.
 */
using System;
using System.Data;
using System.Globalization;
using FT.DataManager;
using FT.GenericBL;
using FT.iNetNet;

namespace FT.PaymentGateway
{
    /// <summary>Session keys of the payment menu.</summary>
    public static class PaymentMenu
    {
        public const string CLEARTRADEMENU = "ClearTradeMenu";
        public const string WNMENUTRACE = "WNMenuTrace";
    }

    public static class PaymentServices
    {
        public const string YES = "1";
        public const string NO = "0";
    }

    public static class FundsTransferBL
    {
        /// <summary>
        /// The client's transfers from stp_GetFundsTransferReport. strBank is a bank's nSerialNo, or "A"/"All" for all banks;
        /// the dates are dd/MM/yyyy.
        /// </summary>
        public static DataTable GetFundsTransferReport(string strBank, string strStatus, string strFromDate, string strToDate, string strGroupId, string strClientId)
        {
            int intError = 0;
            string strMessage = "";
            string strBankCode = "";
            if (strBank != "A" && strBank != "All")
            {
                // strBank must be an integer serial: Convert.ToInt32 throws on other text, and
                // arrBanks[0] throws when no cached bank has that serial.
                DataRow[] arrBanks = ((DataTable)LocalCache.GetObject("BankData")).Select("nSerialNo = " + Convert.ToInt32(strBank));
                strBankCode = Convert.ToString(arrBanks[0]["sMasterBankId"]);
            }

            // Quotes inside string values are doubled. Dates go in as yyyyMMdd numbers and status
            // as an integer. SessionManager.GetLoggedinUser must hold a user, or reading
            // ManagerVersion throws.
            string strQuery = "Exec stp_GetFundsTransferReport '" + strClientId.Replace("'", "''") + "', " + ToDateNumber(strFromDate) + ", " + ToDateNumber(strToDate) + ", " +
                Convert.ToInt32(strStatus) + ", '" + strGroupId.Replace("'", "''") + "', '" + strBankCode.Replace("'", "''") + "', '" +
                Convert.ToString(SessionManager.GetLoggedinUser.ManagerVersion).Replace("'", "''") + "'";
            DataFetcher dfFundsTransfer = new DataFetcher(GenericConfigManager.PG_CONN_STRING);
            DataSet dsFundsTransfer = dfFundsTransfer.ExecuteDataSet(strQuery, ref intError, ref strMessage);
            dfFundsTransfer.CloseConnection();
            // A failed query or a query with no result set gives an empty table.
            return dsFundsTransfer.Tables.Count > 0 ? dsFundsTransfer.Tables[0] : new DataTable();
        }

        private static long ToDateNumber(string strDate)
        {
            // ParseExact with the invariant culture needs exactly two-digit day, two-digit month,
            // four-digit year and "/" separators. Day 5 of month 3 becomes a number ending in
            // 0305, so the numbers sort by date.
            return Convert.ToInt64(DateTime.ParseExact(strDate, "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("yyyyMMdd"));
        }
    }

    public class TrxnType
    {
        /// <summary>The rows whose sTxnType is the given type.</summary>
        public DataTable FilterTrxnData(DataTable dtTrxn, string strTrxnType)
        {
            // The type is quoted with inner quotes doubled, so it stays one string literal in the
            // filter. ToTable copies the matching current rows into a new table.
            return new DataView(dtTrxn, "sTxnType = '" + strTrxnType.Replace("'", "''") + "'", "", DataViewRowState.CurrentRows).ToTable();
        }
    }
}
