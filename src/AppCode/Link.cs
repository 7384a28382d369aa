/*
 * Stores, lists and deletes shared links in the ShareLink table. Each method takes a connection
 * from _connectData, then either runs its statement itself or passes it to
 * _connectData.GetDataTable.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace ralvenia.AppCode
{
    public class Link
    {
        public ConnectGetData _connectData;
        public Link()
        {
            _connectData = new ConnectGetData();
        }

        internal void ShareLinkCreate(string linkName, string linkWeb)
        {
            SqlConnection _connect = _connectData.GetConnect();
            // Only LinkName and LinkWeb are supplied, so any other columns, including the
            // ShareLinkID used by DeleteShareLink, take their database-side values.
            SqlCommand _cmd = new SqlCommand("Insert into ShareLink(LinkName, LinkWeb) values(@linkName, @linkWeb)", _connect);
            _cmd.Parameters.AddWithValue("@linkName", linkName);
            _cmd.Parameters.AddWithValue("@linkWeb", linkWeb);
            _connect.Open();
            _cmd.ExecuteNonQuery();
            _cmd.Dispose();
            _connect.Close();
        }

        internal DataTable GetAllShareLink()
        {
            SqlConnection _connect = _connectData.GetConnect();
             // Returns every link, with no filter or ordering.
             string _sql = "select * from ShareLink ";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            DataTable _dt = _connectData.GetDataTable(_cmd);
            return _dt;
        }

        internal void DeleteShareLink(string shareLinkID)
        {
            SqlConnection _connect = _connectData.GetConnect();

            // Errors propagate to the caller; an unknown shareLinkID deletes nothing.
            SqlCommand _cmd = new SqlCommand("Delete ShareLink where ShareLinkID = @shareLinkID", _connect);
            _cmd.Parameters.AddWithValue("@shareLinkID", shareLinkID);
            _connect.Open();
            _cmd.ExecuteNonQuery();
            _cmd.Dispose();
            _connect.Close();
        }
    }
}
