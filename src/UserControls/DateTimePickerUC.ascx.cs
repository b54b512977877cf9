/*
 * Wraps one date text input that is set up through string flags, where only "Y" or "N" have an
 * effect: Init may fill in today's date, and PreRender copies the flags onto the input as its
 * disabled state, tab index and key filter.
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
using FTWebControl ;

public partial class DateTimePickerUC : System.Web.UI.UserControl
{
    public string AlphaAllowed { get; set; }

    public string Enabled { get; set; }

    public string DateFormat { get; set; }

    public string TodayDate { get; set; }

    public string tabindex { get; set; }

    public HtmlInputText innercontrol
    {
        get { return txtDate; }
    }

    public string Text
    {
        get { return txtDate.Value; }
        set { txtDate.Value = value; }
    }

    protected void Page_Init(object sender, EventArgs e)
    {
        // Before the page's Load, which reads the date.
        if (TodayDate == "Y" && txtDate.Value == "")
            txtDate.Value = DateTime.Now.ToString(DateFormat);
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected void Page_PreRender(object sender, EventArgs e)
    {
        // Only the exact string "N" disables the input; null or any other value leaves it enabled.
        txtDate.Disabled = (Enabled == "N");
        txtDate.Attributes["tabindex"] = tabindex;
        // The script cancels any keypress whose character is a letter a–z in either case, so
        // digits and separators still get through.
        if (AlphaAllowed == "N")
            txtDate.Attributes["onkeypress"] = "return !/[a-z]/i.test(String.fromCharCode(event.which || event.keyCode));";
    }
}
