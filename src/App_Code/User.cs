/*
 * Plain property holders for a signed-in user and that user's connection settings.
 */
namespace FT
{
    public class User
    {
        public UserInfo UserInfo { get; set; }
        public string UserCode { get; set; }
        public int UserId { get; set; }
        public string ManagerVersion { get; set; }
    }

    public class UserInfo
    {
        public string OMConString { get; set; }
    }
}
