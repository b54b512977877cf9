<%@ Control Language="C#" AutoEventWireup="true" CodeFile="DateTimePickerUC.ascx.cs" Inherits="DateTimePickerUC" %>
<input type="text" id="txtDate" runat="server" maxlength="10" />
