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
using FTWebControl ;

public partial class DateTimePickerUC : System.Web.UI.UserControl
{
    public string AlphaAllowed { get; set; }

    public string Enabled { get; set; }

    public string DateFormat { get; set; }

    public string TodayDate { get; set; }

    public string tabindex { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
