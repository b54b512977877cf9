<%@ WebHandler Language="C#" Class="FT.PaymentGateway.DownloadFile" %>
using System.Web;
using System.Web.SessionState;

namespace FT.PaymentGateway
{
    /// <summary>Hands over the report that the Excel button kept as CSV in Session["XLSDate"].</summary>
    public class DownloadFile : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            byte[] arrBytes = context.Session["XLSDate"] as byte[];
            if (arrBytes == null)
            {
                context.Response.StatusCode = 404;
                return;
            }
            context.Response.ContentType = "text/csv";
            context.Response.AddHeader("content-disposition", "attachment; filename=FundsTransferReport.csv");
            context.Response.BinaryWrite(arrBytes);
        }
    }
}
