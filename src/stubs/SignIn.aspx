<%-- Stand-in for the product's sign-in service, which is not rebuilt here. It takes UserID, GroupId, Product,
     SessionID (the SSO key) and ManagerVersion from its query or form, records the SSO key where
     CommonMethods.GetSessionId reads it, fills the session as the sign-in does and redirects to ReturnUrl. --%>
<%@ Page Language="C#" %>
<%@ Import Namespace="FT.DataManager" %>
<%@ Import Namespace="FT.GenericBL" %>
<%@ Import Namespace="FT.iNetNet" %>

<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        Session.Clear();
        foreach (string strKey in new string[] { "UserID", "GroupId", "Product", "SessionID" })
        {
            if (!string.IsNullOrEmpty(Request[strKey]))
                Session[strKey] = Request[strKey];
        }
        Session["LoggedinUser"] = new LoggedinUser { ManagerVersion = Convert.ToString(Request["ManagerVersion"]) };

        if (Session["SessionID"] != null)
        {
            int intError = 0;
            string strMessage = "";
            DataFetcher dfSignIn = new DataFetcher(GenericConfigManager.PG_CONN_STRING);
            dfSignIn.ExecuteDataSet("REPLACE INTO tblSSOSession (sUserId, sGroupId, sSessionId) VALUES ('" + Convert.ToString(Session["UserID"]).Replace("'", "''") + "', '" +
                Convert.ToString(Session["GroupId"]).Replace("'", "''") + "', '" + Convert.ToString(Session["SessionID"]).Replace("'", "''") + "')", ref intError, ref strMessage);
            dfSignIn.CloseConnection();
        }
        Response.Redirect(Request["ReturnUrl"]);
    }
</script>
