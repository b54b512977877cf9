/*
 * Code-behind for a user control in the FT.PaymentGateway namespace that derives from
 * FTUserControl and adds only an empty Load handler.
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
using FTWebControl;
using System.Data.SqlClient;
namespace FT.PaymentGateway
{ 
	public partial class PGNavigator : FTUserControl
{
	protected void Page_Load(object sender, EventArgs e)
	{
		
	}
}
}
