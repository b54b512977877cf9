using System;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Web;

namespace FT
{
    /// <summary>Base of the site's pages.</summary>
    public class BasePage : System.Web.UI.Page
    {
        public string ErrorMessageTitle
        {
            get { return ConfigurationManager.AppSettings["ErrorMessageTitle"]; }
        }

        public static string CSSFolder
        {
            get { return ConfigurationManager.AppSettings["CSSFolder"]; }
        }

        /// <summary>
        /// Renders only HTML answers: on Mono, Response.End may end the request by CompleteRequest without stopping
        /// the page, which would then append itself to a file it has already answered with.
        /// </summary>
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (Response.ContentType == "text/html")
                base.Render(writer);
        }
    }

    public static class Utility
    {
        #region "Device detection"
        private static bool UserAgentMatches(string strPattern)
        {
            return Regex.IsMatch(Convert.ToString(HttpContext.Current.Request.UserAgent), strPattern, RegexOptions.IgnoreCase);
        }

        public static bool IsMobileDevice()
        {
            return UserAgentMatches(@"iPhone|iPod|Android.*Mobile|Windows Phone|BlackBerry|Opera Mini");
        }

        public static bool IsTabletDevice()
        {
            return UserAgentMatches(@"iPad|Tablet|Android(?!.*Mobile)");
        }

        public static bool DetectMobileDevice(bool blnIncludeTablet)
        {
            return IsMobileDevice() || (blnIncludeTablet && IsTabletDevice());
        }
        #endregion

        /// <summary>The head's stylesheet link for the named sheet of the CSS folder.</summary>
        public static string IncludeCSS(string strName)
        {
            return "<link href=\"" + BasePage.CSSFolder + strName + ".css\" rel=\"stylesheet\" type=\"text/css\" />";
        }
    }
}
