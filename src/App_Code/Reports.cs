/*
 * Loads one user's order messages from the SQLite database into a DataTable.
 */
using System.Data;
using Mono.Data.Sqlite;

namespace FT.TradingBL
{
    public class Reports
    {
        // The user's order messages, newest first, the text last. The last five arguments filter nothing.
        public static DataTable GetOrderMessages(string conString, string userCode, int userId, string managerVersion,
            bool byOrder, string orderNo, bool byDate, string fromDate, string toDate)
        {
            DataTable dt = new DataTable();
            // The using blocks dispose the command and the connection after Fill, which opens and
            // closes the connection itself.
            using (SqliteConnection con = new SqliteConnection(conString))
            using (SqliteCommand cmd = new SqliteCommand("SELECT MessageTime, OrderNo, Status, Message FROM OrderMessages WHERE UserCode = @UserCode AND UserId = @UserId ORDER BY MessageTime DESC, MessageId DESC", con))
            {
                // The user values go in as parameters, so their text is never spliced into the
                // SQL.
                cmd.Parameters.AddWithValue("@UserCode", userCode);
                cmd.Parameters.AddWithValue("@UserId", userId);
                new SqliteDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
    }
}
