<%@ Application Language="C#" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="FT.DataManager" %>
<%@ Import Namespace="FT.GenericBL" %>
<%@ Import Namespace="GenericDBManipulation" %>

<script runat="server">
    void Application_Start(object sender, EventArgs e)
    {
        // The banks that Generic.LoadBankDetails serves from the cache.
        int intError = 0;
        string strMessage = "";
        DataFetcher dfBanks = new DataFetcher(GenericConfigManager.PG_CONN_STRING);
        DataSet dsBanks = dfBanks.ExecuteDataSet("SELECT nSerialNo, sBankName, sMasterBankId, sManagerId FROM tblBank ORDER BY sBankName", ref intError, ref strMessage);
        dfBanks.CloseConnection();
        if (intError == 0)
        {
            LocalCache.AddObject("BankData", dsBanks.Tables[0]);
        }
        else
        {
            LogWriter.WriteLog("Global.asax", "Application_Start", strMessage, "PG");
        }
    }
</script>
