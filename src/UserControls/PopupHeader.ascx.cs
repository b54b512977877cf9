/*
 * Code-behind for a header control whose one action, HideTopHeader, lets the hosting page switch
 * off the divTopLinks block.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FT.GenericBL;
using FT.GenericDBManipulation;
using FT.GenericWebApplication;
using FT.PaymentGateway;
using FTWebControl;


public partial class PopupHeader : System.Web.UI.UserControl
{
	protected void Page_Load(object sender, EventArgs e)
	{

	}

	public void HideTopHeader()
	{
		// With Visible false, ASP.NET renders neither the element nor its children.
		divTopLinks.Visible = false;
	}
}
