/*
 * Reads EXCEPTION_STACKTRACE_STATUS from appSettings; only the exact lowercase string "true" turns
 * it on.
 */
using System.Configuration;

namespace FT.GenericBL
{
    public class GenericConfigManager
    {
        public static bool EXCEPTION_STACKTRACE_STATUS
        {
            get { return ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"] == "true"; }
        }
    }
}
