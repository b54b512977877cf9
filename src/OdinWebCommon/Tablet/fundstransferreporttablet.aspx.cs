/*
 * Builds a tablet report page that lists funds-transfer records for the signed-in client, filtered
 * by bank, status and date range. Page_Load limits entry by referrer and, on first load, fills the
 * session back link, the bank list and today's dates. btnSubmit_Click fetches rows through
 * FundsTransferBL, may filter them by transaction type, and projects them onto fixed grid columns
 * through DBHelper.Select. It then binds the grid and leaves the table in Page.Items["ExcelData"].
 * Paging and CSV export call btnSubmit_Click again in the same request, so the grid and that
 * Page.Items entry are rebuilt before they are used.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using FT.GenericBL;
using FT.GenericDBManipulation;
using FT.GenericWebApplication;
using FTWebControl;
using System.IO;
using FT.TradingBL;
namespace FT.PaymentGateway
{
    public partial class FundsTransferReport : FTBasePageTablet
    {

        #region "Constants"

        /// <summary>
        /// Value of the placeholder bank item that is added only when the cache holds no bank data;
        /// the populated list uses "A" as the value of its own All entry.
        /// </summary>
        private static string ALL = "All";

        #endregion

        #region "Event_Handlers"
        /// <summary>
        /// Runs on every request: a referrer gate first, then either first-load setup or a postback
        /// refresh of the hidden fields.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            #region "Validation"
            // Lets a request through only if the referrer URL contains the tablet menu page name;
            // local requests skip the check, and everything else is sent to the direct-debit page.
            if ((Request.UrlReferrer == null || !(Request.UrlReferrer.AbsoluteUri.Contains("FundsTransferMenuTablet.aspx"))) && !(Request.IsLocal))
            {
                Response.Redirect("Directdebit.aspx");
            }
            #endregion

            if (!Page.IsPostBack)
            {
                DataTable dtBanks;

                // Starts with the image back link; it becomes the text "Back To Main Menu" link
                // when CLEARTRADEMENU is YES, or when it is NO and WNMENUTRACE is also YES. Any
                // other value keeps the image.
                Session["BackLinkForWn"] = @"<TD><a href='javascript:method1();'><img src='images/BackMain.jpg' alt='Back' border=0></a></TD>";

                /* if Clear tradebook is 1 or 0  - main menu back  visisble */

                if (Session[PaymentMenu.CLEARTRADEMENU] != null)
                {
                    if ((string)Session[PaymentMenu.CLEARTRADEMENU] == PaymentServices.YES)
                        Session["BackLinkForWn"] = @"<TD><a href='javascript:method1();'>Back To <u>Main Menu</u></a></TD>";
                    else if ((string)Session[PaymentMenu.CLEARTRADEMENU] == PaymentServices.NO)
                    {

                        // The type test keeps the string cast below from throwing when something
                        // else is stored under this key.
                        if (Session[PaymentMenu.WNMENUTRACE] != null && Session[PaymentMenu.WNMENUTRACE] is String)
                        {
                            if ((string)Session[PaymentMenu.WNMENUTRACE] == PaymentServices.YES)
                                Session["BackLinkForWn"] = @"<TD><a href='javascript:method1();'>Back To <u>Main Menu</u></a></TD>";

                        }
                    }
                }
                /* if Clear tradebook is 1 or 0 - main menu back  visisble */

                dtBanks = (DataTable)LocalCache.GetObject("BankData");
                // The cached table is only checked for presence; the bound list comes from
                // Generic.LoadBankDetails over the child managers of objTradebookManagers.
                if (dtBanks == null)
                {
                    ddlBank.Items.Add(new System.Web.UI.WebControls.ListItem(PleaseSelect, ALL));
                    // Set so that items added in code stay in place when data is bound later.
                    ddlBank.AppendDataBoundItems = true;
                }
                else
                {
                    ddlBank.AppendDataBoundItems = true;
                    ddlBank.DataSource = Generic.LoadBankDetails(objTradebookManagers.GetAllChildManagers());
                    ddlBank.DataTextField = "sBankName";
                    ddlBank.DataValueField = "nSerialNo";
                    ddlBank.DataBind();
                    // Inserted after DataBind at index 0, so "All" sits above the bank rows and is
                    // the default selection.
                    ddlBank.Items.Insert(0, new System.Web.UI.WebControls.ListItem("All", "A"));
                }


                lblErrorMsg.Visible = false;
                dgfundstransferreport.Visible = false;
                // Both dates default to today, taken from the first product's clock rather than
                // the web server's, in dd/MM/yyyy form.
                this.txtFromDate.innercontrol.Value = ProductFactory.ListProduct[0].GetCurrentDateTime().ToString("dd/MM/yyyy");
                this.txtToDate.innercontrol.Value = ProductFactory.ListProduct[0].GetCurrentDateTime().ToString("dd/MM/yyyy");
                hdDateTime.Value = DateTime.Now.ToString();
                hdClientId.Value = FTSessionInfo.sClientID;
            }
            else
            {
                // The hidden timestamp and client id are refreshed on postbacks too, so they
                // always match the current request.
                hdDateTime.Value = DateTime.Now.ToString();
                hdClientId.Value = FTSessionInfo.sClientID;
                lblErrorMsg.Visible = false;
                // When hdProduct is "1", a postback resets both date boxes to today and discards
                // any typed range.
                if (hdProduct.Value == "1")
                {
                    this.txtFromDate.innercontrol.Value = ProductFactory.ListProduct[0].GetCurrentDateTime().ToString("dd/MM/yyyy");
                    this.txtToDate.innercontrol.Value = ProductFactory.ListProduct[0].GetCurrentDateTime().ToString("dd/MM/yyyy");
                }
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string sToDate;
            string sFromDate;
            bool btrxnType = false, bType = false;
            TrxnType trxntype = new TrxnType();
            // The first search option means "today only": it hides the filter table and overwrites
            // the date boxes. The other option reads the boxes through Generic.ToDate.
            if (rdoSearch_0.Checked == true)
            {
                tblFilters.Visible = false;
                sFromDate =ProductFactory.ListProduct[0].GetCurrentDateTime().ToString("dd/MM/yyyy");
                sToDate = ProductFactory.ListProduct[0].GetCurrentDateTime().ToString("dd/MM/yyyy");
                this.txtFromDate.innercontrol.Value = ProductFactory.ListProduct[0].GetCurrentDateTime().ToString("dd/MM/yyyy");
                this.txtToDate.innercontrol.Value = ProductFactory.ListProduct[0].GetCurrentDateTime().ToString("dd/MM/yyyy");

            }
            else
            {
                tblFilters.Visible = true;
                sFromDate = Generic.ToDate(this.txtFromDate.innercontrol.Value);
                sToDate = Generic.ToDate(this.txtToDate.innercontrol.Value);
            }

            // The status value is found by looking up the selected item's text in rdoStatus. The
            // query is scoped to the session's group and client id.
            DataTable dt = FundsTransferBL.GetFundsTransferReport(ddlBank.SelectedItem.Value, rdoStatus.Items.FindByText(rdoStatus.SelectedItem.ToString()).Value,
            sFromDate, sToDate, FTSessionInfo.sGroupID, FTSessionInfo.sClientID);
            if (dt.Rows.Count > 0)
            {
                // Transaction-type filtering applies only in popup mode. Type 1 filters for the
                // add-on or previous add-on charge types, type 2 for any type except
                // CHARGETYPEALL, and type 3 for commission or cheque. Any other selection leaves
                // dt unfiltered.
                if (hidCommType.Value == "PopUpTablet.aspx")
                {
                    if (ddlType.SelectedItem != null && ddlType.SelectedItem.Value == "1")
                    {
                        // The debit columns are renamed before FilterTrxnData runs, so the filter
                        // receives dt with these names.
                        dt.Columns["nDebitFundingAc"].ColumnName = "nFundingAc";
                        dt.Columns["nDebitFundingAmount"].ColumnName = "nAmount";
                        dt.Columns["sDebitFundingAmountCurrency"].ColumnName = "sAmountCurrency";
                        dt.Columns["sDebitFundingAmtCurrDescr"].ColumnName = "sAmtCurrDescr";

                        if (string.Equals(ddlTrxnType.SelectedItem.Value, CHARGETYPEPREVIOUSADDON))
                        {
                            btrxnType = true;
                        }
                        else if (string.Equals(ddlTrxnType.SelectedItem.Value, CHARGETYPEADDON))
                        {
                            btrxnType = true;
                        }

                        if (btrxnType == true)
                        {
                            dt = trxntype.FilterTrxnData(dt, ddlTrxnType.SelectedItem.Value);
                        }
                    }
                    else if (ddlType.SelectedItem != null && ddlType.SelectedItem.Value == "2")
                    {
                        if (!string.Equals(ddlTrxnType.SelectedItem.Value, CHARGETYPEALL))
                        {
                            bType = true;
                        }

                        if (bType == true)
                        {
                            dt = trxntype.FilterTrxnData(dt, ddlTrxnType.SelectedItem.Value);
                        }
                    }
                    else if (ddlType.SelectedItem != null && ddlType.SelectedItem.Value == "3")
                    {
                        if (string.Equals(ddlTrxnType.SelectedItem.Value, CHARGETYPECOMMISSION))
                        {
                            btrxnType = true;
                        }
                        else if (string.Equals(ddlTrxnType.SelectedItem.Value, CHARGETYPECHEQUE))
                        {
                            btrxnType = true;
                        }

                        if (btrxnType == true)
                        {
                            dt = trxntype.FilterTrxnData(dt, ddlTrxnType.SelectedItem.Value);
                        }
                    }
                }

                // Each branch projects dt onto a fixed column list. "x as y" aliases give the grid
                // shared names such as nDebitFundingAmount and sTxnId for both source layouts.
                // This branch covers popup mode or mode M, with type 1 as FT_T_FFTM, type 3 as
                // FT_T_FTCD and type 2 below.
                if (hidCommType.Value == "PopUpTablet.aspx" || hidMode.Value == "M")
                {
                    if (ddlType.SelectedValue != "2")
                    {
                        if (ddlType.SelectedValue == "1")
                            dt = DBHelper.Select(new
                                                string[] { "nTxnRefNo", "sTxnType", "nDebitFundingAmount", "nDebitFundingAmountCurrency", "sDebitFundingAmountCurrency", "sAmtCurrDescr", "sFromAccountCurrency", "sToAccountCurrency", "nToEquivalentAmount", "sStatusDescr as sStatus", "sTxnId", "nForwardingAc", "sStatusCode", "nStatusCode" },
                            "FT_T_FFTM", dt);
                        else if (ddlType.SelectedValue == "3")
                            dt = DBHelper.Select(new
                                                string[] { "sTxnRefNo as nTxnRefNo", "sTxnType", "nAmount as nDebitFundingAmount", "nCurrency as nDebitFundingAmountCurrency", "sAmountCurrency as sDebitFundingAmountCurrency", "sAmtCurrDescr", "nCurrency as sFromAccountCurrency", "nCurrency as sToAccountCurrency", "nAmount as nToEquivalentAmount", "sStatusDescr as sStatus", "sTransID as sTxnId", "nFundingAC as nForwardingAc", "sStatusCode", "nStatusCode" },
                          "FT_T_FTCD", dt);
                    }
                    else
                    {
                        // Type 2 always uses the FT_T_FFTM layout; this check only picks which
                        // spelling of the forwarding-account column is requested.
                        if (dt.Columns.Contains("nForwardingAc"))
                        {
                            dt = DBHelper.Select(new
                                string[] { "nTxnRefNo", "sTxnType", "nDebitFundingAmount", "nDebitFundingAmountCurrency", "sDebitFundingAmountCurrency", "sAmtCurrDescr", "sFromAccountCurrency", "sToAccountCurrency", "nToEquivalentAmount", "sStatusDescr as sStatus", "sTxnId", "nForwardingAc", "sStatusCode", "nStatusCode" }, "FT_T_FFTM", dt);
                        }
                        else
                        {
                           
                                dt = DBHelper.Select(new
                                                string[] { "nTxnRefNo", "sTxnType", "nDebitFundingAmount", "nDebitFundingAmountCurrency", "sDebitFundingAmountCurrency", "sAmtCurrDescr", "sFromAccountCurrency", "sToAccountCurrency", "nToEquivalentAmount", "sStatusDescr as sStatus", "sTxnId", "nForwardingAC", "sStatusCode", "nStatusCode" }, "FT_T_FFTM", dt);
                              
                         }

                    }
                }
                else
                {
                    // In mode B, type 1 uses the FT_T_FFTM layout with nTxnRefNo doubling as
                    // sTxnId, and type 0 uses the FT_T_FTCD layout. Any other type binds dt
                    // without projection.
                    if (hidMode.Value == "B")
                    {
                        if (ddlType.SelectedValue == "1")
                            dt = DBHelper.Select(new
                                            string[] { "nTxnRefNo", "sTxnType", "nDebitFundingAmount", "nDebitFundingAmountCurrency", "sDebitFundingAmountCurrency", "sAmtCurrDescr", "sFromAccountCurrency", "sToAccountCurrency", "nToEquivalentAmount", "nTxnRefNo as sTxnId" },
                        "FT_T_FFTM", dt);

                        else if (ddlType.SelectedValue == "0")
                            dt = DBHelper.Select(new
                                            string[] { "nTxnRefNo as nTxnRefNo", "sTxnType", "nAmount as nDebitFundingAmount", "nCurrency as nDebitFundingAmountCurrency", "sAmountCurrency as sDebitFundingAmountCurrency", "nCurrency as sFromAccountCurrency", "nCurrency as sToAccountCurrency", "nAmount as nToEquivalentAmount", "sTransID as sTxnId" },
                      "FT_T_FTCD", dt);
                    }
                    else //Both
                    {

                        // When the mode is neither M nor B, both layouts are projected from the
                        // same dt and combined, so one grid shows both kinds of record.
                        DataTable dt1 = DBHelper.Select(new
                                            string[] { "nTxnRefNo", "sTxnType", "nDebitFundingAmount", "nDebitFundingAmountCurrency", "sDebitFundingAmountCurrency", "sAmtCurrDescr", "sFromAccountCurrency", "sToAccountCurrency", "nToEquivalentAmount", "nTxnRefNo as sTxnId" },
                                            "FT_T_FFTM", dt);
                        DataTable dt2 = DBHelper.Select(new
                                            string[] { "nTxnRefNo as nTxnRefNo", "sTxnType", "nAmount as nDebitFundingAmount", "nCurrency as nDebitFundingAmountCurrency", "sAmountCurrency as sDebitFundingAmountCurrency",  "nCurrency as sFromAccountCurrency", "nCurrency as sToAccountCurrency", "nAmount as nToEquivalentAmount", "sTransID as sTxnId" },
                                 "FT_T_FTCD", dt);
                        dt = dt1.Concat(dt2);

                    }
                }
                // Binding happens only when the query returned rows; an empty result goes to the
                // else branch and shows the message instead.
                dgfundstransferreport.DataSource = dt;
                dgfundstransferreport.DataBind();
                dgfundstransferreport.Visible = true;
                lblErrorMsg.Visible = false;
                imgbtnPrint.Visible = true;
                imgbtnExcel.Visible = true;
                if (hidCommType.Value == "PopUpTablet.aspx")
                {
                    // In popup mode, grid column 0 is hidden, column 2 is shown, and column 8 is
                    // shown for every type except 2.
                    dgfundstransferreport.Columns[0].Visible = false;
                    dgfundstransferreport.Columns[2].Visible = true;
                    if (ddlType.SelectedValue != "2")
                        dgfundstransferreport.Columns[8].Visible = true;
                    else
                        dgfundstransferreport.Columns[8].Visible = false;
                }
            }
            else
            {
                // Hides the grid and the export/print area and shows the no-details message.
                dgfundstransferreport.Visible = false;
                lblErrorMsg.Text = "No details found for specified search id";
                lblErrorMsg.Visible = true;
                divExcelPrint.Visible = false;

            }
            // The table is stored even when it is empty, because imgbtnExcel_Click reads this key
            // right after calling this method. Page.Items lasts only for the current request.
            Page.Items.Add("ExcelData", dt);
            // The date controls take "Y" or "N" and are editable only when the date-range option
            // is chosen; popup mode leaves them unchanged.
            if (hidCommType.Value != "PopUpTablet.aspx")
                txtFromDate.Enabled = txtToDate.Enabled = (rdoSearch_1.Checked == true) ? "Y" : "N";
        }

        /// <summary>
        /// Colours "Hold" rows while column 5 is visible. When the date in cell 9 is later than
        /// this moment a day ago, the row is blue; otherwise it is red. For example, a row stamped
        /// 10 hours ago is blue and one stamped 30 hours ago is red. Text in cell 9 that cannot be
        /// parsed makes Convert.ToDateTime throw.
        /// </summary>
        protected void dgfundstransferreport_ItemDataBound(object sender, GridViewRowEventArgs e)
        {
            bool bValue;
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                if (dgfundstransferreport.Columns[5].Visible == true)
                {
                    if (e.Row.Cells[5].Text.Trim() == "Hold")
                    {
                        bValue = Convert.ToDateTime(e.Row.Cells[9].Text) > Convert.ToDateTime(DateTime.Now.AddDays(-1).ToString("dd-MM-yyyy hh:mm:ss tt"));
                        if (bValue == true)
                        {
                            e.Row.ForeColor = System.Drawing.Color.Blue;
                        }
                        else
                        {
                            e.Row.ForeColor = System.Drawing.Color.Red;
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Printing works only when a report is on screen. It rebinds the grid from the
        /// V_EXCELREPORTFUNDS web data rather than the last query result and turns paging off so
        /// every row is printed.
        /// </summary>
        protected void imgbtnPrint_Click(object sender, ImageClickEventArgs e)
        {
            if (dgfundstransferreport.Visible == true)
            {
                try
                {
                    dgfundstransferreport.DataSource = DBHelper.Select(new
                                                          string[] { "sLoginId", "sProductName", "nAmount", "nTxnRefNo", "sBankId", "sDescription", "nResponseCode", "sResponseMessage", "sDateTime", "sHoldExpiryDate" },
                    "V_EXCELREPORTFUNDS", gobjFTWB.GetWebData("V_EXCELREPORTFUNDS", "dgfundstransferreport").DataTableSet);

                    dgfundstransferreport.AllowPaging = false;
                    dgfundstransferreport.DataBind();

                    PrintHelper.PrintWebControl(dgfundstransferreport);
                }
                catch (Exception ex)
                {
                    // Only the stack trace is logged and nothing is rethrown, so a failed print
                    // leaves the page as it was.
                    gobjFTWB.WriteErrLog(ex.StackTrace);
                }
            }
        }
        /// <summary>
        /// Popup mode exports the grid directly from row 1 as an .xls file. Otherwise the report is
        /// rebuilt by rerunning the submit logic, written to a CSV file, and loaded into
        /// Session["XLSDate"] for the client-side download.
        /// </summary>
        protected void imgbtnExcel_Click(object sender, ImageClickEventArgs e)
        {
            int iRow = 1;

            if (hidCommType.Value == "PopUpTablet.aspx")
                exportGridArchive(dgfundstransferreport, iRow, "Funds Transfer", "FundsTransferInstructions.xls");
            else
            {
                // Must run first: it fills Page.Items["ExcelData"], which the next line casts and
                // exports.
                btnSubmit_Click(sender, e);
                DataTable excelTableData = ((DataTable)Page.Items["ExcelData"]);
                string filePath = ExportHelper.ExportDataToCSVFile(excelTableData);

                Byte[] bytes;
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    bytes = new byte[fs.Length];
                    // The whole file is read in a single Read call, with its length cast to int,
                    // before it is deleted below.
                    fs.Read(bytes, 0, (int)fs.Length);
                }
                Session["XLSDate"] = bytes;
                System.IO.File.Delete(filePath);
                // Sets the client-side handler on the button, so later clicks call DownloadFile()
                // in the browser before any postback.
                imgbtnExcel.OnClientClick = "return DownloadFile();";
            }
        }

        /// <summary>
        /// Sets the new page index, then reruns the submit logic, which requeries with the current
        /// control values and rebinds at that index.
        /// </summary>
        protected void dgfundstransferreport_PageIndexChanged(object source, GridViewPageEventArgs e)
        {
            dgfundstransferreport.PageIndex = e.NewPageIndex;
            btnSubmit_Click(source, e);
        }
        #endregion

    }


}
