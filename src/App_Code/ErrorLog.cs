using System;
using System.IO;
using System.Web;

namespace FT
{
    public class ErrorLog
    {
        // Appends an entry to App_Data/ErrorLog.txt, with the stack trace when withStackTrace.
        public static void WriteLog(string page, string method, bool withStackTrace, Exception ex)
        {
            string entry = DateTime.Now + " " + page + " " + method + ": " + ex.Message + Environment.NewLine;
            if (withStackTrace) entry += ex.StackTrace + Environment.NewLine;
            File.AppendAllText(HttpContext.Current.Server.MapPath("~/App_Data/ErrorLog.txt"), entry);
        }
    }
}
