/*
 * Data access for the Contact table: it inserts a new message as unanswered, lists all messages by
 * descending ContactID, deletes one, marks one as answered, and counts those still unanswered.
 * Each write or count gets a connection from the shared ConnectGetData instance, runs one
 * parameterized statement and closes it. The list query goes through ConnectGetData.GetDataTable
 * instead. The IsAnswer value set by ContactCreate and ChangeContactStatus is what
 * TotalUnanswerOfContact filters on.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using System.Data.SqlClient;

namespace ralvenia.AppCode
{
    public class Contact
    {
        /// <summary>
        /// Created once per Contact instance and shared by every method, each of which asks it for
        /// a connection through GetConnect.
        /// </summary>
        public ConnectGetData _connectData;
        public Contact()
        {
            _connectData = new ConnectGetData();
        }

        /// <summary>
        /// tạo mới contact
        /// </summary>
        /// <param name="fullname"></param>
        /// <param name="email"></param>
        /// <param name="phone"></param>
        /// <param name="content"></param>
        public bool ContactCreate(string fullname, string email, string phone, string content)
        {
            SqlConnection conn = _connectData.GetConnect();

            // Open sits outside the try, so a failure to connect reaches the caller as an
            // exception rather than as a false return.
            conn.Open();
            try
            {
                // New rows start with IsAnswer 0, which is the value TotalUnanswerOfContact
                // counts.
                string strSql = "Insert into Contact (FullName, Email, Phone, Content, IsAnswer) values(@FullName, @Email, @Phone, @Content,0)";

                SqlCommand cmd = new SqlCommand(strSql, conn);
                cmd.Parameters.AddWithValue("@FullName", fullname);
                cmd.Parameters.AddWithValue("@Email", email);
                cmd.Parameters.AddWithValue("@Phone", phone);
                cmd.Parameters.AddWithValue("@Content", content);
                cmd.ExecuteNonQuery();

                cmd.Dispose();
                conn.Close();
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                // Any failure while building or running the insert comes back only as false, with
                // the stack trace written to the console.
                return false;
            }
            return true;
        }
        /// <summary>
        /// lay danh sach contact
        /// </summary>
        /// <returns></returns>
        public DataTable GetContact()
        {
            string sqlCmd = "select  * from Contact ORDER BY ContactID DESC";
            return _connectData.GetDataTable(sqlCmd);
        }

        public bool ContactDelete(string contactID)
        {
            SqlConnection conn = _connectData.GetConnect();

            conn.Open();
            try
            {
                string strSql = "delete from Contact  where ContactID = @ContactID";

                SqlCommand cmd = new SqlCommand(strSql, conn);
                // A ContactID that matches no row deletes nothing and still returns true.
                cmd.Parameters.AddWithValue("@ContactID", contactID);
                cmd.ExecuteNonQuery();

                cmd.Dispose();
                conn.Close();
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                return false;
            }
            return true;
        }

        public void ChangeContactStatus(string contactID)
        {
            SqlConnection conn = _connectData.GetConnect();
            conn.Open();
            // This method has no try, so unlike ContactCreate and ContactDelete any database error
            // goes straight to the caller.
            string strSql = "update Contact set IsAnswer = 'True' where ContactID = @ContactID";


            SqlCommand cmd = new SqlCommand(strSql, conn);
            cmd.Parameters.AddWithValue("@ContactID", contactID);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            conn.Close();
        }
        public int? TotalUnanswerOfContact()
        {
            SqlConnection conn = _connectData.GetConnect();
            conn.Open();
            string strSql = "select  COUNT(ContactID) from  Contact  where  IsAnswer = 0";

            SqlCommand cmd = new SqlCommand(strSql, conn);
            object obj = cmd.ExecuteScalar();
            conn.Close();

            // ExecuteScalar gives null when no row comes back and DBNull for a NULL value, and
            // both map to a null result. Otherwise the boxed count is unboxed to int.
            if (obj == null || obj.GetType() == typeof(System.DBNull))
            {
                return null;
            }
            else
            {
                return (int)(obj);
            }

        }

    }
}
