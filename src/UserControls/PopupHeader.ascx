<%@ Control Language="C#" AutoEventWireup="true" CodeFile="PopupHeader.ascx.cs" Inherits="PopupHeader" %>
<div id="divHeader">
    <div id="divTopLinks" runat="server"><a href="javascript:window.print();">Print</a> | <a href="javascript:window.close();">Close</a></div>
</div>
