/*
 * Builds a funds-transfer report page that validates the logged-in session, queries a stored
 * procedure and shows the rows in a paged grid. On the first request Page_Load checks the group,
 * product and session key, sets up the CSS, bank list and funds-view mode, and then calls
 * FillDataGrid. Submit, paging and Excel export each call FillDataGrid again, which reads the
 * current filter controls to build the query. Values that must survive postbacks are kept in
 * hidden fields, because plain fields such as isRequestFromFundsView start fresh on every request.
 * Row binding hides the entry-number and status-code cells and replaces the status text with
 * Success, Pending or Failure.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

using FT;
using FT.DataManager;
using FT.DBManager;
using FT.GridManager;
using FT.iNetNet;

using GenericDBManipulation;
using FT.GenericBL;

using iMobile;

namespace FT.PaymentGateway
{
    public partial class FundsTransferReport : BasePage, IRequiresSessionState
    {
        /// <summary>
        /// FillDataGrid and FillBank each assign a new fetcher here and close its connection right
        /// after their single query.
        /// </summary>
        DataFetcher dfFundsTransferDetails;

        private int intPeriod = -1;
        private string strDealerID = String.Empty;
        private string strGroupID = String.Empty;

        /// <summary>
        /// Set on every request from IncludeCSS("Grid"); it is protected so the page markup can
        /// read it.
        /// </summary>
        protected string strCSS = string.Empty;
        /// <summary>
        /// Both device flags are recomputed on each request, and the API-page check can force
        /// IsMobileRequest to true.
        /// </summary>
        protected bool IsMobileRequest;
        protected bool IsTabletRequest;
        DataSet dsFundsTranserDetails;
        int iGenerateAllFlag = 0;
        /// <summary>
        /// Set only inside the first-load block when AdvFundsView=Y, so it is false on every
        /// postback; FillDataGrid therefore also checks hdProduct, which does persist.
        /// </summary>
        bool isRequestFromFundsView = false;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // These run before the IsPostBack check so that the export and print buttons stay
                // hidden on postback responses too.
                IsMobileRequest = FT.Utility.IsMobileDevice();
                IsTabletRequest = FT.Utility.IsTabletDevice();

                hidErrMsgTitle.Value = base.ErrorMessageTitle;

                strCSS = FT.Utility.IncludeCSS("Grid");

                if (IsTabletRequest || IsMobileRequest)
                {
                    imgbtnExcel.Visible = false;
                    imgbtnPrint.Visible = false;
                }

                // Session validation and the first grid fill happen only on the initial request;
                // postbacks rely on the hidden fields and control state set here.
                if (!IsPostBack)
                {
                    String strMessage = "";

                    hidCSSFileName.Value = BasePage.CSSFolder + "styles.css";

                    // The URL test is case-insensitive, so any address containing
                    // FUNDSTRANSFERREPORTA takes the alternate stylesheet, and its mobile variant
                    // when a mobile device is detected.
                    if(CheckIfDalvezoAPIPage())
                    {
                        hidCSSFileName.Value = ConfigManager.CSS_NETNET_FOLDER_PATH + "RL/styles.css";

                        if (FT.Utility.DetectMobileDevice(true))
                        {
                            IsMobileRequest = true;
                            hidCSSFileName.Value = ConfigManager.CSS_NETNET_FOLDER_PATH + "RL/stylesM.css";
                        }
                    }

                    // The comparison with "Y" is case-sensitive, so "y" does not enter funds-view
                    // mode.
                    if (Request.QueryString["AdvFundsView"] != null && Request.QueryString["AdvFundsView"] == "Y")
                    {
                        isRequestFromFundsView = true;
                    }

                    if (isRequestFromFundsView)
                    {
                        //Hiding Top Header Links
                        PopupHeader1.HideTopHeader();

                        //Hiding Date and Status filter.
                        tblFilters.Style.Add("display", "none");

                        //Setting All Radio Button Selection
                        rdoSearch_0.Checked = false;
                        // With rdoSearch_1 checked, FillDataGrid takes the date-range branch
                        // rather than fetching all records, and uses whatever the date text boxes
                        // hold.
                        rdoSearch_1.Checked = true;

                        if (Request.QueryString["ProductId"] != null)
                        {
                            // Kept in a hidden field so that later postbacks still force status 0
                            // and apply the product row filter in FillDataGrid.
                            hdProduct.Value = Request.QueryString["ProductId"];
                        }
                    }

                    // Check for SESSION
                    if (Session["UserID"] != null)
                    {
                        // UserID is optional here; if it is missing, hdClientId stays empty and
                        // that empty value is what GetSessionId receives below.
                        hdClientId.Value = Convert.ToString(Session["UserID"]);
                    }

                    if (Session["GroupId"] != null)
                    {
                        hidGroupID.Value = Convert.ToString(Session["GroupId"]);
                    }
                    else
                    {
                        strMessage = "User Id not passed";
                        LogWriter.WriteLog("FundsTransfer.aspx", "Page_Load", strMessage, "PG");
                        // Redirect is called with false, so the response is not ended; the return
                        // is what stops the rest of Page_Load from running.
                        Response.Redirect("Error.aspx", false);
                        return;
                    }

                    string _prod = "";
                    string _sessionId = "";

                    #region SessionChecks

                    bool blnSessionValid = true;

                    // Check for Session ID
                    string strSessionId = FT.iNetNet.CommonMethods.GetSessionId(hdClientId.Value, hidGroupID.Value, 0);

                    if (Session["Product"] != null)
                    {
                        _prod = Session["Product"].ToString();
                    }
                    else
                    {
                        strMessage = "Product not passed";
                        LogWriter.WriteLog("FundsTransfer.aspx", "Page_Load", strMessage, "PG");
                        Response.Redirect("Error.aspx", false);
                        return;
                    }


                    // Branches are tried in order: the configured SSO list key (upper-cased but
                    // not trimmed), then "SSO", then IPO/MUTUALFUND, then the NETNET variants, and
                    // anything else is rejected. For example, " sso " misses the list key but
                    // matches the trimmed "SSO" test.
                    if (GenericConfigManager.SSO_PRODUCT_LIST.ContainsKey(_prod.ToUpper()))
                    {
                        if (Session["SessionID"] != null)
                        {
                            _sessionId = Session["SessionID"].ToString();
                        }
                        else
                        {
                            strMessage = "Key not passed";
                            LogWriter.WriteLog("FundsTransfer.aspx", "Page_Load", strMessage, "PG");
                            Response.Redirect("Error.aspx", false);
                            return;
                        }

                        // A mismatch only marks the session invalid; the single redirect for every
                        // branch happens after the chain.
                        if (_sessionId != strSessionId)
                        {
                            strMessage = "Page Load: Session is invalid for Diet user.";
                            blnSessionValid = false;
                        }

                    }
                    else if (_prod.Trim().ToUpper() == "SSO")
                    {
                        if (Session["SessionID"] != null)
                        {
                            _sessionId = Session["SessionID"].ToString();
                        }
                        else
                        {
                            strMessage = "Key not passed";
                            LogWriter.WriteLog("FundsTransfer.aspx", "Page_Load", strMessage, "PG");
                            Response.Redirect("Error.aspx", false);
                            return;
                        }

                        if (_sessionId != strSessionId)
                        {
                            strMessage = "Page Load: Session is invalid for SSO user.";
                            blnSessionValid = false;
                        }

                    }
                    else if (_prod.Trim().ToUpper() == "IPO" || _prod.Trim().ToUpper() == "MUTUALFUND")
                    {
                        blnSessionValid = true;
                    }
                    else if (_prod.Trim().ToUpper().Equals("NETNET") || _prod.Trim().ToUpper().Equals("NETNETSL") || _prod.Trim().ToUpper().Equals("NETNETSLEXE"))
                    {
                    }
                    else
                    {
                        strMessage = "Error Page Load: Value of QueryString 'Product' is not valid. It is passed as ";
                        strMessage += _prod;
                        blnSessionValid = false;
                    }

                    if (!blnSessionValid)
                    {
                        LogWriter.WriteLog("FundsTransfer.aspx", "Page_Load", strMessage, "PG");
                        Response.Redirect("Error.aspx", false);
                        return;
                    }
                    #endregion

                    // FillDataGrid reads the date text boxes again on its own, so these local
                    // copies do not reach the query.
                    string strFromDate = txtFromDate.Text;
                    string strToDate = txtToDate.Text;

                    if (iGenerateAllFlag == 0)
                    {
                        strFromDate = txtFromDate.Text;
                        strToDate = txtToDate.Text;
                    }

                    // When external transfer status is ON, the bank list is never loaded, so the
                    // placeholder item is absent and FillDataGrid sends an empty bank code.
                    if (PGConfigManager.PG_EXTERNAL_FUND_TRANSFER_STATUS == "ON")
                    {
                        ddlBank.Visible = false;
                        FTWebLiteral3.Visible = false;
                    }
                    else
                    {
                        ddlBank.Visible = true;
                        FTWebLiteral3.Visible = true;
                        FillBank();

                        // Only the bank-list mode hides the Pending status option.
                        HideStatusRadioButton();
                    }

                    // Stored in a hidden field so that postback queries can pass the manager
                    // version without reading the session user again.
                    hidManagerVersion.Value = SessionManager.GetLoggedinUser.ManagerVersion;
                    // Called after the funds-view radio selection and bank list are set, because
                    // FillDataGrid reads both.
                    FillDataGrid();
                    hdDateTime.Value = DateTime.Now.ToString("dd-MM-yyyy");

                    // Submit Button
                    btnSubmit.Attributes.Add("OnClick", "javascript:return submitview();");
                }

                // These client handlers sit outside the first-load block, so they are attached on
                // postbacks as well.
                rdoSearch_0.Attributes.Add("OnClick", "javascript:return rdoSelectionChanged();");
                rdoSearch_1.Attributes.Add("OnClick", "javascript:return rdoSelectionChanged();");
                ddlType.Attributes.Add("onchange", "javascript:return rdoSelectionChanged();");

            }
            catch (Exception ex)
            {
                // Any failure is only logged, and the page renders with whatever state it reached.
                LogWriter.WriteLog("FundsTransferReport.aspx", "Page_Load", ex.ToString(), "PG");
            }
        }

        #region "FillDataGrid"
        /// <summary>
        /// Builds the stored-procedure call from the filter controls and session, then binds the
        /// result to the grid, or shows "No records found" when the filtered view is empty.
        /// </summary>
        private void FillDataGrid()
        {
            try
            {
                string strQuery = "";

                Int64 lStartDate = 0;
                Int64 lEndDate = 0;
                int inoOfDays = 0;
                string strMessage = "";

                string strToDate = "", strFromDate = "";
                strToDate = txtToDate.Text;
                strFromDate = txtFromDate.Text;

                dfFundsTransferDetails = new DataFetcher(GenericConfigManager.PG_CONN_STRING);

                // Status defaults to 2. Funds-view or product mode forces 0. Otherwise the visible
                // radio items at indexes 0, 1 and 3 map to 0, 1 and 3, so item 2 or no selection
                // keeps 2. When the radio list is hidden, the value comes from ddlTrxnType.
                int iStatus = 2;
                if (isRequestFromFundsView || hdProduct.Value != "")
                {
                    iStatus = 0;
                }
                else if (rdoStatus.Visible)
                {
                    if (rdoStatus.Items[0].Selected)
                        iStatus = 0;
                    else if (rdoStatus.Items[1].Selected)
                        iStatus = 1;
                    else if (rdoStatus.Items[3].Selected)
                        iStatus = 3;
                }
                else
                    iStatus = Convert.ToInt32(ddlTrxnType.SelectedValue);


                string strBankCode = "";
                // Index 0 is the "Select Bank" placeholder added by FillBank, so only a real bank
                // choice sends its code.
                if (ddlBank.SelectedIndex > 0)
                {
                    strBankCode = ddlBank.SelectedValue;
                }

                // Visible radios decide first; when they are hidden, ddlType value "A" selects all
                // records. If rdoSearch_0 is visible but neither radio is checked, ddlType is used
                // instead.
                bool blnFetchAllRecord = false;
                if (rdoSearch_0.Visible && rdoSearch_0.Checked)
                {
                    blnFetchAllRecord = true;
                }
                else if (rdoSearch_0.Visible && rdoSearch_1.Checked)
                {
                    blnFetchAllRecord = false;
                }
                else if (ddlType.SelectedValue == "A")
                {
                    blnFetchAllRecord = true;
                }

                if (blnFetchAllRecord)
                {
                    // The all-records call passes 0 for both dates, and string arguments have
                    // their single quotes doubled.
                    strQuery = "Exec stp_GetFundsTransferReport '" + Convert.ToString(Session["UserID"]).Replace("'", "''") + "', " +
                               "0, 0, " + iStatus + ", '" + Convert.ToString(Session["GroupId"]).Trim().Replace("'", "''") + "', '" + strBankCode.Replace("'", "''") + "', '" + hidManagerVersion.Value.Replace("'", "''") + "'";
                }
                else
                {
                    // The dates must be in dd-MM-yyyy form at fixed positions; a shorter or
                    // differently laid-out text throws, and the outer catch logs it and leaves the
                    // grid as it was.
                    int startDay = Convert.ToInt32(strFromDate.Substring(0, 2)), startMon = Convert.ToInt32(strFromDate.Substring(3, 2)), startyear = Convert.ToInt32(strFromDate.Substring(6, 4));
                    int endDay = Convert.ToInt32(strToDate.Substring(0, 2)), endMon = Convert.ToInt32(strToDate.Substring(3, 2)), endyear = Convert.ToInt32(strToDate.Substring(6, 4));

                    // The date is packed as yyyyMMdd: year 2000, month 3, day 5 gives
                    // (2000*100+3)*100+5 = 20000305.
                    lStartDate = ((((startyear * 100) + startMon) * 100) + startDay);
                    lEndDate = (((endyear * 100) + endMon) * 100) + endDay;
                    strQuery = "Exec stp_GetFundsTransferReport '" + Convert.ToString(Session["UserID"]).Replace("'", "''") + "', " + lStartDate + ", " + lEndDate + ", " + iStatus + ", '" + Convert.ToString(Session["GroupId"]).Trim().Replace("'", "''") + "', '" + strBankCode.Replace("'", "''") + "', '" + hidManagerVersion.Value.Replace("'", "''") + "'";
                }

                dsFundsTranserDetails = dfFundsTransferDetails.ExecuteDataSet(strQuery, ref inoOfDays, ref strMessage);
                dfFundsTransferDetails.CloseConnection();

                // The grid is rebound only when the fetcher leaves this ref value at zero;
                // otherwise the earlier binding and message stay in place.
                if (inoOfDays == 0)
                {
                    DataView dv = new DataView();
                    if (dsFundsTranserDetails != null && dsFundsTranserDetails.Tables.Count > 0)
                    {
                        DataTable dt = dsFundsTranserDetails.Tables[0];
                        // Display columns are added to the returned table so the grid can bind
                        // text forms of the response code and date.
                        dt.Columns.Add("sResponseM", typeof(System.String));
                        dt.Columns.Add("sDateTimeM", typeof(System.String));
                        dt.Columns.Add("sHoldExpiryDateM", typeof(System.String));

                        try
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                // Code 0 becomes Success, 3 becomes Pending and any other code
                                // becomes Failure, which matches the mapping in row binding. The
                                // try wraps the whole loop, so one bad row stops the loop and
                                // leaves the later rows' added columns empty.
                                if (Convert.ToInt32(row["nResponseCode"]) == 0)
                                {
                                    row["sResponseM"] = "Success";
                                }
                                else if (Convert.ToInt32(row["nResponseCode"]) == 3)
                                {
                                    row["sResponseM"] = "Pending";
                                }
                                else
                                {
                                    row["sResponseM"] = "Failure";
                                }

                                row["sDateTimeM"] = Convert.ToDateTime(row["sDateTime"]).ToString("dd-MM-yyyy");
                            }
                        }
                        catch (Exception exInner)
                        {
                            LogWriter.WriteLog("FundsTransferReport.aspx", "FillDataGrid", exInner.Message, "PG");
                        }

                        dv = dt.DefaultView;
                        // Product "2" keeps sProductId 8, "3" keeps 7 and "1" excludes both. Any
                        // other value leaves an empty filter, which shows every row.
                        if (isRequestFromFundsView || hdProduct.Value != "")
                        {
                            string rowFilter = "";
                            if (hdProduct.Value == "2")
                            {
                                rowFilter = "sProductId = 8";
                            }
                            else if (hdProduct.Value == "3")
                            {
                                rowFilter = "sProductId = 7";
                            }
                            else if (hdProduct.Value == "1")
                            {
                                rowFilter = "sProductId not in ('7','8')";
                            }
                            dv.RowFilter = rowFilter;
                        }
                    }

                    dgfundstransferreport.DataSource = dv.ToTable();
                    dgfundstransferreport.DataBind();
                    // The count is taken after the row filter, so a product filter that matches
                    // nothing shows the no-records message.
                    if (dv.ToTable().Rows.Count > 0)
                    {
                        dgfundstransferreport.Visible = true;
                        divExcelPrint.Visible = true;
                        lblErrorMsg.Text = String.Empty;
                        lblErrorMsg.Visible = false;
                    }
                    else
                    {
                        dgfundstransferreport.Visible = false;
                        divExcelPrint.Visible = false;
                        lblErrorMsg.Text = "No records found";
                        lblErrorMsg.Visible = true;
                    }
                }

                //Show or Hide "Payment Status" column based selection of "Bank"
                if (ddlBank.SelectedValue == "INGHOLD")
                {
                    // This runs whatever the fetch result was: column 9 is shown only while the
                    // INGHOLD bank is selected.
                    dgfundstransferreport.Columns[9].Visible = true;
                }
                else
                {
                    dgfundstransferreport.Columns[9].Visible = false;
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("FundsTransferReport.aspx", "FillDataGrid", ex.Message, "PG");
            }
        }
        #endregion "FillDataGrid"

        #region "SubmitClick"
        protected void btnSubmit_Click(Object sender, EventArgs e)
        {
            try
            {
                #region "Fetch Date"
                // Resetting to the first page stops a narrower new result from leaving the grid on
                // a page past its end.
                dgfundstransferreport.PageIndex = 0;
                FillDataGrid();
                #endregion "Fetch Date"
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("FundsTransferReport.aspx", "btnSubmit_Click", ex.ToString(), "PG");
            }
        }
        #endregion "SubmitClick"

        /// <summary>
        /// Reorders a day-month-year string into month-day-year. The day is the text before the
        /// first dash, the month is the two characters after it and the year is the text after the
        /// last dash, so "5-03-2000" becomes "03-05-2000". On failure the error is logged and an
        /// empty string is returned.
        /// </summary>
        private string ConvertToNormalDate(string strInputDate)
        {
            string strDate = "";
            try
            {
                string strDay, strMonth, strYear;
                strDay = strInputDate.Substring(0, strInputDate.IndexOf("-"));
                strMonth = strInputDate.Substring(strInputDate.IndexOf("-") + 1, 2);
                strYear = strInputDate.Substring(strInputDate.LastIndexOf("-") + 1);

                strDate = strMonth.PadLeft(2, '0').Trim() + "-" + strDay.PadLeft(2, '0').Trim() + "-" + strYear.Trim();
            }
            catch (Exception e)
            {
                LogWriter.WriteLog("FundsTransferReport.aspx", "ConvertToNormalDate", e.Message, "PG");
            }
            return strDate;
        }

        protected void imgbtnExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            try
            {
                // Paging is turned off before the refill so that the rendered HTML holds every
                // row, not just the current page.
                dgfundstransferreport.AllowPaging = false; // to get all records
                dgfundstransferreport.Columns[0].Visible = false;
                dgfundstransferreport.Columns[6].Visible = false;
                FillDataGrid();
                string filename = "FundsReport" + DateTime.Now.ToString("ddMMMyyyy") + ".xls";
                // The mso-number-format style marks cells with class "text" as text when the HTML
                // is opened as a spreadsheet.
                string style = @"<style> .text { mso-number-format:\@; } </style>";
                Response.ClearContent();
                Response.AddHeader("content-disposition", "attachment; filename=" + filename);
                Response.ContentType = "application/excel";
                StringWriter stringWrite = new StringWriter();
                System.Web.UI.HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);
                // The grid is rendered to a string and written as the whole response body under an
                // .xls attachment name.
                dgfundstransferreport.RenderControl(htmlWrite);
                Response.Write(style);
                Response.Write(stringWrite.ToString());
                dgfundstransferreport.Columns[0].Visible = false;
                dgfundstransferreport.Columns[6].Visible = false;
                dgfundstransferreport.AllowPaging = true;
                // Response.End stops the request by raising ThreadAbortException, so the catch
                // below also runs on a normal export.
                Response.End();
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("FundsTransferReport.aspx", "Excel_Click", ex.Message, "PG");
            }
        }

        #region Other Functions
        /// <summary>
        /// Left empty so that RenderControl can render the grid for export outside the form's own
        /// render pass; the base check throws when the control is not inside a server form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }

        protected void dgfundstransferreport_PageIndexChanged(object source, GridViewPageEventArgs e)
        {
            // The data set is not kept between postbacks, so each page change runs the query
            // again.
            dgfundstransferreport.PageIndex = e.NewPageIndex;
            FillDataGrid();
        }

        protected void dgfundstransferreport_ItemDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                // Entry number and status code are hidden with CSS rather than by column
                // visibility, so cell 6 still holds the code that the data-row branch reads below.
                if (e.Row.RowType != DataControlRowType.Pager && e.Row.RowType != DataControlRowType.EmptyDataRow && e.Row.Cells.Count > 1)
                {
                    e.Row.Cells[0].Style.Add("display", "none");//EntryNo
                    e.Row.Cells[6].Style.Add("display", "none");//Status Code
                }

                if (e.Row.RowType == DataControlRowType.Header)
                {
                    if (e.Row.Cells.Count > 1)
                    {
                        for (int i = 0; i < e.Row.Cells.Count; i++)
                        {
                            // Header texts are swapped for culture-specific names through
                            // ResourceManager.
                            e.Row.Cells[i].Text = ResourceManager.GetCultureSpecificNames(e.Row.Cells[i].Text);
                        }
                    }
                    else
                    {
                        e.Row.Cells[0].Style.Add("display", "none");
                    }
                }

                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    if (e.Row.Cells.Count > 1)
                    {
                        // Cell 6 must hold an integer; any other text throws, and the catch logs
                        // it, leaving that row's status cell unchanged.
                        if (Convert.ToInt32(e.Row.Cells[6].Text.Trim()) == 0)
                        {
                            e.Row.Cells[7].Text = "Success";
                        }
                        else if (Convert.ToInt32(e.Row.Cells[6].Text.Trim()) == 3)
                        {
                            e.Row.Cells[7].Text = "Pending";
                        }
                        else
                        {
                            e.Row.Cells[7].Text = "Failure";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("FundsTransferReport.aspx", "dgfundstransferreport_RowDataBound", ex.ToString(), "PG");
            }
        }

        private void FillBank()
        {
            int nofDays = 0;
            String strMessage = string.Empty;
            DataSet dsDetails = new DataSet();
            try
            {
                dfFundsTransferDetails = new DataFetcher(FT.GenericBL.GenericConfigManager.PG_CONN_STRING);
                String strQuery = "Exec stp_PGGetBankListMappedToProduct ";
                // The bank names come from the third table of the result; if fewer than three
                // tables come back, the index throws and the error is logged with the list left
                // unbound.
                dsDetails = dfFundsTransferDetails.ExecuteDataSet(strQuery, ref nofDays, ref strMessage);
                dfFundsTransferDetails.CloseConnection();
                if (dsDetails.Tables.Count > 0)
                {
                    ddlBank.DataSource = dsDetails.Tables[2];
                }
                ddlBank.DataTextField = "sBankName";
                ddlBank.DataValueField = "sMasterBankId";
                ddlBank.DataBind();
                // The "-1" placeholder at index 0 is the item that FillDataGrid skips by requiring
                // SelectedIndex > 0.
                ddlBank.Items.Insert(0, new ListItem("Select Bank", "-1"));
            }
            catch (Exception exInner)
            {
                LogWriter.WriteLog("FundsTransferReport.aspx", "FillBank", exInner.ToString(), "PG");
            }
        }

        private bool CheckIfDalvezoAPIPage()
        {
            // Request.Url includes the query string, so the marker text can match anywhere in the
            // full address.
            if (Request.Url != null &&
                Request.Url.ToString().ToUpper().IndexOf("FUNDSTRANSFERREPORTA") != -1)
            {
                return true;
            }

            return false;
        }

        private void HideStatusRadioButton()
        {
            try
            {
                // Pending is hidden with CSS instead of being removed, so the item indexes 0, 1
                // and 3 that FillDataGrid reads still line up with their status codes.
                foreach (ListItem item in rdoStatus.Items)
                {
                    if (item.Text == "Pending")
                    {
                        item.Attributes.CssStyle["visibility"] = "hidden";
                    }
                }
            }
            catch (Exception exInner)
            {
                LogWriter.WriteLog("FundsTransferReport.aspx", "HideStatusRadioButton", exInner.ToString(), "PG");
            }
        }
        #endregion
    }
}
