<%@ Control Language="C#" AutoEventWireup="true" CodeFile="PGNavigator.ascx.cs" Inherits="FT.PaymentGateway.PGNavigator" %>
<table id="tblMenu"><tr><%= Session["BackLinkForWn"] %></tr></table>
