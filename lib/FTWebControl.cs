/*
 * Empty subclasses of Button, Literal and UserControl that add no members of their own.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FTWebControl
{
    public class FTWebButton : Button
    {
    }

    public class FTWebLiteral : Literal
    {
    }

    public class FTUserControl : UserControl
    {
    }
}
