using System.Web;

namespace FT
{
    public class SessionManager
    {
        // The user that signed in; null when nobody did.
        public static User GetLoggedinUser
        {
            get { return HttpContext.Current.Session["User"] as User; }
        }
    }
}
