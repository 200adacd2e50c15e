using System.Web;

namespace FT
{
    public class ResourceManager
    {
        // The display name from App_GlobalResources/ColumnNames for the UI culture, else the name itself.
        public static string GetCultureSpecificNames(string name)
        {
            return HttpContext.GetGlobalResourceObject("ColumnNames", name) as string ?? name;
        }
    }
}
