/*
 * Classifies the request's User-Agent as mobile or tablet, and builds stylesheet link tags.
 */
using System.Web;

namespace FT
{
    public class Utility
    {
        /// <summary>
        /// A missing header becomes an empty string, so the checks return false instead of
        /// throwing.
        /// </summary>
        static string UserAgent { get { return HttpContext.Current.Request.UserAgent ?? ""; } }

        public static bool IsMobileDevice()
        {
            return UserAgent.Contains("Mobi");
        }

        public static bool IsTabletDevice()
        {
            // An Android agent without Mobi counts as a tablet, so "(Linux; Android 14)" is a
            // tablet.
            return UserAgent.Contains("iPad") || UserAgent.Contains("Tablet") || (UserAgent.Contains("Android") && !IsMobileDevice());
        }

        public static string IncludeCSS(string name)
        {
            // ToAbsolute adds the virtual root: for an app at /app, site gives /app/CSS/site.css.
            return "<link rel=\"stylesheet\" href=\"" + VirtualPathUtility.ToAbsolute("~/CSS/" + name + ".css") + "\" />";
        }
    }
}
