// SQL Server is replaced by MariaDB here. The one translation made on the way is that
// T-SQL's "Exec name args" is run as "CALL name(args)"; any other text runs as it is.
using System;
using System.Data;
using System.Text.RegularExpressions;
using MySqlConnector;
using GenericDBManipulation;

namespace FT.DataManager
{
    public class DataFetcher
    {
        private MySqlConnection objConnection;

        public DataFetcher(string strConnectionString)
        {
            objConnection = new MySqlConnection(strConnectionString);
        }

        /// <summary>Every result set of the query, in order; on failure intErrorCode is non-zero and strMessage the error.</summary>
        public DataSet ExecuteDataSet(string strQuery, ref int intErrorCode, ref string strMessage)
        {
            DataSet dsResult = new DataSet();
            try
            {
                Match mtExec = Regex.Match(strQuery, @"^\s*Exec\s+(\w+)\s*(.*?)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (mtExec.Success)
                {
                    strQuery = "CALL " + mtExec.Groups[1].Value + "(" + mtExec.Groups[2].Value + ")";
                }
                new MySqlDataAdapter(strQuery, objConnection).Fill(dsResult);
                intErrorCode = 0;
            }
            catch (Exception ex)
            {
                intErrorCode = -1;
                strMessage = ex.Message;
                LogWriter.WriteLog("DataFetcher", "ExecuteDataSet", strQuery + " : " + ex.Message, "PG");
            }
            return dsResult;
        }

        public void CloseConnection()
        {
            objConnection.Close();
        }
    }
}
