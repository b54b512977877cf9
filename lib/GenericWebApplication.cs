/*
 * Web-side base types. FTWebBase reads a whole view through DataFetcher and logs errors.
 * FTBasePageTablet gives tablet pages the session user, a TradebookManagers for that user's group
 * and an Excel export of a grid. PrintHelper answers with one control inside a self-printing page.
 * Both outputs render their control to a string first, replace the response with it and then call
 * EndWith, so the page's own markup is not appended.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FT.DataManager;
using FT.GenericBL;
using FT.TradingBL;
using GenericDBManipulation;

namespace FT.GenericWebApplication
{
    /// <summary>The signed-in user, as the sign-in put it in the session.</summary>
    public class SessionInfo
    {
        public string sClientID { get; set; }
        public string sGroupID { get; set; }
    }

    public class WebData
    {
        public DataTable DataTableSet { get; set; }
    }

    public class FTWebBase
    {
        /// <summary>The rows of the named view.</summary>
        public WebData GetWebData(string strViewName, string strControlName)
        {
            int intError = 0;
            string strMessage = "";
            DataFetcher dfWebData = new DataFetcher(GenericConfigManager.PG_CONN_STRING);
            // ExecuteDataSet logs its own failures and returns whatever it filled; intError is not
            // inspected here.
            DataSet dsWebData = dfWebData.ExecuteDataSet("SELECT * FROM " + strViewName, ref intError, ref strMessage);
            dfWebData.CloseConnection();
            // When no result set came back, an empty table named after the view is returned rather
            // than null.
            return new WebData { DataTableSet = dsWebData.Tables.Count > 0 ? dsWebData.Tables[0] : new DataTable(strViewName) };
        }

        public void WriteErrLog(string strMessage)
        {
            // The request path (for example /Reports/Funds.aspx) is logged as the page name, in
            // the PG module's log file.
            LogWriter.WriteLog(HttpContext.Current.Request.Path, "WriteErrLog", strMessage, "PG");
        }
    }

    /// <summary>Base of the tablet pages.</summary>
    public class FTBasePageTablet : Page
    {
        #region "Constants"
        public const string CHARGETYPEPREVIOUSADDON = "PREVIOUSADDON";
        public const string CHARGETYPEADDON = "ADDON";
        public const string CHARGETYPEALL = "ALL";
        public const string CHARGETYPECOMMISSION = "COMMISSION";
        public const string CHARGETYPECHEQUE = "CHEQUE";
        #endregion

        /// <summary>
        /// Built once per page instance from the CSSFolder setting; "/css/" gives a link to
        /// /css/Grid.css.
        /// </summary>
        protected string strCSS = FT.Utility.IncludeCSS("Grid");
        protected string PleaseSelect = "Please Select";
        protected FTWebBase gobjFTWB = new FTWebBase();

        protected string PageHeaderTitle
        {
            get { return Title; }
        }

        protected SessionInfo FTSessionInfo
        {
            // A new SessionInfo is built on every access, and missing session keys become ""
            // through Convert.ToString.
            get { return new SessionInfo { sClientID = Convert.ToString(Session["UserID"]), sGroupID = Convert.ToString(Session["GroupId"]) }; }
        }

        protected TradebookManagers objTradebookManagers
        {
            // Each access builds a new object with the group id as its manager id, so each
            // GetAllChildManagers call on it queries the database again.
            get { return new TradebookManagers(FTSessionInfo.sGroupID); }
        }

        /// <summary>Answers with the grid as an Excel file: the title, intRow empty rows, then the grid.</summary>
        protected void exportGridArchive(GridView grdExport, int intRow, string strTitle, string strFileName)
        {
            // The grid is rendered to a string before the response is cleared.
            StringWriter swExport = new StringWriter();
            grdExport.RenderControl(new HtmlTextWriter(swExport));
            Response.ClearContent();
            Response.AddHeader("content-disposition", "attachment; filename=" + strFileName);
            Response.ContentType = "application/excel";
            // Only the title is HTML-encoded. With intRow 2, two empty rows separate the title
            // from the grid.
            Response.Write("<table><tr><td><b>" + HttpUtility.HtmlEncode(strTitle) + "</b></td></tr>");
            for (int intEmptyRow = 0; intEmptyRow < intRow; intEmptyRow++)
            {
                Response.Write("<tr><td></td></tr>");
            }
            Response.Write("</table>" + swExport.ToString());
            // Ends the request so the page's markup does not follow the grid in the downloaded
            // file.
            EndWith(Response);
        }

        /// <summary>Sends what is written and ends the request; the page's own rendering is left out.</summary>
        internal static void EndWith(HttpResponse objResponse)
        {
            // Flush sends the content now. SuppressContent then discards anything written later,
            // page rendering included, and CompleteRequest skips to the end of the pipeline
            // without the ThreadAbortException of Response.End.
            objResponse.Flush();
            objResponse.SuppressContent = true;
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }

        /// <summary>
        /// Left empty so that RenderControl can render a GridView outside the page's form, as the
        /// exports do; the base method throws in that case.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }
    }

    public static class PrintHelper
    {
        /// <summary>Answers with the control alone, in a page that prints itself.</summary>
        public static void PrintWebControl(Control ctrlPrint)
        {
            StringWriter swPrint = new StringWriter();
            // The control is rendered before Clear, so its markup is not lost when the response is
            // reset.
            ctrlPrint.RenderControl(new HtmlTextWriter(swPrint));
            HttpResponse objResponse = HttpContext.Current.Response;
            objResponse.Clear();
            // The body's onload handler opens the browser's print dialog once the page has loaded.
            objResponse.Write("<html><head><title>Print</title></head><body onload=\"window.print();\">" + swPrint.ToString() + "</body></html>");
            FTBasePageTablet.EndWith(objResponse);
        }
    }
}
