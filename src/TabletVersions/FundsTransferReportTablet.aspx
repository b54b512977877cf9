<%@ Page Language="C#" AutoEventWireup="true" CodeFile="FundsTransferReportTablet.aspx.cs" Inherits="FT.PaymentGateway.FundsTransferReport" %>

<%@ Register Src="~/UserControls/DateTimePickerUC.ascx" TagName="DateTimePickerUC" TagPrefix="uc1" %>
<%@ Register Src="~/UserControls/PopupHeader.ascx" TagName="PopupHeader" TagPrefix="uc2" %>
<%@ Register Assembly="FTWebControl" Namespace="FTWebControl" TagPrefix="ftweb" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta name="viewport" content="width=device-width, initial-scale=1.0, maximum-scale=1.0" />
    <title>Funds Transfer Report</title>
    <%= strCSS %>
    <script type="text/javascript" src="../js/FundsTransferReport.js"></script>
</head>
<body>
    <form id="frmFundsTransferReport" runat="server">
        <div id="wrapperPopup">
            <div id="divPopupHdr" style="display: block">
                <uc2:PopupHeader ID="PopupHeader1" runat="server" />
            </div>
            <div>
                <input type="hidden" id="hdClientId" runat="server" />
                <input type="hidden" id="hdDateTime" runat="server" />
                <input type="hidden" id="hidGroupID" runat="server" />
                <input type="hidden" id="hidManagerVersion" runat="server" />
                <input type="hidden" id="hidErrMsgTitle" runat="server" />
                <input type="hidden" id="hidCSSFileName" runat="server" />
                <input type="hidden" id="hdProduct" runat="server" />

                <table id="tblFilters" runat="server" class="clear bc11 container pT1">
                    <tr>
                        <td>
                            <label><input type="radio" id="rdoSearch_0" runat="server" GroupName="rdoSearch" name="toggle" checked="true" /><span>All</span></label>
                            <label><input type="radio" id="rdoSearch_1" runat="server" GroupName="rdoSearch" name="toggle" /><span>Date</span></label>
                        </td>
                        <td>
                            <label id="lblAMC" runat="server" for="txtFromDate" class="">From Date:</label>
                            <uc1:DateTimePickerUC ID="txtFromDate" runat="server" AlphaAllowed="N" Enabled="Y" DateFormat="dd-MM-yyyy" TodayDate="Y" tabindex="2" />
                        </td>
                        <td>
                            <label id="FTWebLiteral1" runat="server" for="txtToDate" class="">To Date:</label>
                            <uc1:DateTimePickerUC ID="txtToDate" runat="server" AlphaAllowed="N" Enabled="Y" DateFormat="dd-MM-yyyy" TodayDate="Y" tabindex="3" />
                        </td>
                        <td>
                            <label id="FTWebLiteral3" runat="server" for="bank" class="">Bank:</label>
                            <asp:DropDownList ID="ddlBank" runat="server" TabIndex="4"></asp:DropDownList>
                        </td>
                        <td>
                            <label id="FTWebLiteral4" runat="server" for="" class="">Status:</label>
                            <asp:RadioButtonList ID="rdoStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                                <asp:ListItem Value="0" Text="Success" Selected="True"></asp:ListItem>
                                <asp:ListItem Value="1" Text="Failure"></asp:ListItem>
                                <asp:ListItem Value="2" Text="All"></asp:ListItem>
                                <asp:ListItem Value="3" Text="Pending"></asp:ListItem>
                            </asp:RadioButtonList>

                            <asp:DropDownList ID="ddlType" runat="server" TabIndex="1" AutoPostBack="false" Visible="false">
                                <asp:ListItem Text="All" Value="A"></asp:ListItem>
                                <asp:ListItem Text="Date" Value="D"></asp:ListItem>
                            </asp:DropDownList>

                            <asp:DropDownList ID="ddlTrxnType" runat="server" TabIndex="4" AutoPostBack="false" Visible="false">
                                <asp:ListItem Text="Both" Value="2" Selected="True"></asp:ListItem>
                                <asp:ListItem Text="Success" Value="0"></asp:ListItem>
                                <asp:ListItem Text="Failure" Value="1"></asp:ListItem>
                            </asp:DropDownList>
                        </td>
                    </tr>
                </table>
                <div class="taC clear">
                    <ftweb:FTWebButton ID="btnSubmit" runat="server" CssClass="btn1" Text="Submit" TabIndex="6" OnClick="btnSubmit_Click" />
                    <div id="divExcelPrint" runat="server">
                        <ftweb:FTWebLiteral ID="excel" runat="server" Text="View in Excel:" />  &nbsp;<asp:ImageButton ID="imgbtnExcel" runat="server" ImageAlign="AbsMiddle" ImageUrl="~/OdinWebCommon/Tablet/Images/exel.gif" AlternateText="Write to ExcelSheet" style="border: 0; cursor: pointer" TabIndex="7" OnClick="imgbtnExcel_Click" />
                        <ftweb:FTWebLiteral ID="FTWebLiteral2" runat="server" Text="Print:" /> &nbsp;<asp:ImageButton ID="imgbtnPrint" runat="server" AlternateText="Print" style="border: 0; cursor: pointer" ImageUrl="~/images/print.gif" TabIndex="8" />
                    </div>
                </div>
                <div id="tdReport" class="mT05">
                    <asp:GridView ID="dgfundstransferreport" runat="server" AutoGenerateColumns="False" PageSize="10" AllowPaging="True" CssClass="bo1 w100" TabIndex="9" OnPageIndexChanging="dgfundstransferreport_PageIndexChanged" OnRowDataBound="dgfundstransferreport_ItemDataBound">
                        <Columns>
                            <asp:BoundField DataField="sLoginId" HeaderText="User Id" />
                            <asp:BoundField DataField="sProductName" HeaderText="Product Name">
                                <HeaderStyle HorizontalAlign="Left" />
                            </asp:BoundField>
                            <asp:BoundField DataField="nAmount" HeaderText="Amount">
                                <HeaderStyle HorizontalAlign="Right" />
                                <ItemStyle HorizontalAlign="Right" />
                            </asp:BoundField>
                            <asp:BoundField DataField="nTxnRefNo" HeaderText="Transaction Ref No">
                                <HeaderStyle HorizontalAlign="Center" />
                                <ItemStyle HorizontalAlign="Center" />
                            </asp:BoundField>
                            <asp:BoundField DataField="sBankId" HeaderText="Bank">
                                <HeaderStyle HorizontalAlign="Left" />
                            </asp:BoundField>
                            <asp:BoundField DataField="sDescription" HeaderText="Transaction Type">
                                <HeaderStyle HorizontalAlign="Left" />
                            </asp:BoundField>
                            <asp:BoundField DataField="nResponseCode" HeaderText="nResponseCode" />
                            <asp:BoundField HeaderText="Status">
                                <HeaderStyle HorizontalAlign="Left" />
                            </asp:BoundField>
                            <asp:BoundField DataField="sDateTime" HeaderText="Date & Time" DataFormatString="{0:dd-MM-yyyy}">
                                <HeaderStyle HorizontalAlign="Left" />
                            </asp:BoundField>
                            <asp:BoundField DataField="sHoldExpiryDate" HeaderText="Hold Expiry Date" DataFormatString="{0:dd-MM-yyyy}">
                                <HeaderStyle HorizontalAlign="Left" />
                            </asp:BoundField>
                        </Columns>
                        <PagerSettings Mode="Numeric" />
                    </asp:GridView>
                </div>
                <asp:Label ID="lblErrorMsg" runat="server" Visible="false"></asp:Label>
                <script type="text/javascript">rdoSelectionChanged();</script>
            </div>
        </div>
    </form>
</body>
</html>
