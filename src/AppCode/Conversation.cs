/*
 * Reads and writes conversation records in SQL Server. It creates a row, lists a member's or a
 * class's visible conversations one page at a time, and counts them. It also counts unread
 * conversations and recent notices for several classes, sets the owner-side and class-side read
 * flags, and checks whether a member or class is tied to a conversation. Every method builds a
 * parameterised SqlCommand on a connection from the shared _connectData: table reads hand the
 * command to _connectData.GetDataTable, while writes and counts open and close the connection
 * themselves. Writes log the stack trace and rethrow, while the two check methods log and return
 * false.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Data.SqlClient;

namespace ralvenia.AppCode
{
    public class Conversation
    {
        /// <summary>
        /// Every method here gets its connection through GetConnect on this object, and every
        /// method that returns a DataTable runs its command through GetDataTable on it.
        /// </summary>
        public ConnectGetData _connectData;
        public Conversation()
        {
            _connectData = new ConnectGetData();
        }


        public void ConversationCreate(string classID, string topic, string ownerID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            try
            {
                // The insert lists no columns, so the values bind to the table's columns in
                // declared order: class, topic, two columns left at their defaults, owner, then
                // the literals 1 and 0. Adding or reordering columns in the table changes what
                // these values land in.
                string _sql = "insert [Conversation] values (@ClassID, @Topic, default, default, @OwnerID, 1,0)";

                SqlCommand _cmd = new SqlCommand(_sql, _connect);
                _cmd.Parameters.AddWithValue("@ClassID", classID);
                _cmd.Parameters.AddWithValue("@Topic", topic);
                _cmd.Parameters.AddWithValue("@OwnerID", ownerID);

                // The connection opens only after all three parameters are bound, and it is closed
                // on both the success path and in the catch.
                _connect.Open();
                _cmd.ExecuteNonQuery();
                _cmd.Dispose();
                _connect.Close();
            }
            catch (Exception ex)
            {
                _connect.Close();
                // Failures are written to the console and passed on, so the caller can tell that
                // the row was not inserted.
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Turns a 1-based page number into a row range. For example, pageIndex 3 with step 10
        /// gives rows 21 to 30, and pageIndex 1 gives rows 1 to 10. A pageIndex of 0 or less, or a
        /// step of 0 or less, gives a range that no row number reaches, so an empty table comes
        /// back.
        /// </summary>
        public DataTable GetConversationPaged(int pageIndex, int step, string memberID)
        {
            int _startRowIndex = ((pageIndex - 1) * step) + 1;
            int _endRowIndex = (_startRowIndex + step) - 1;
            // ROW_NUMBER numbers the owner's visible conversations by descending ConversationID,
            // and the outer query keeps only the numbers inside the range, so page 1 holds the
            // highest IDs.
            string _sql = "SELECT * FROM (SELECT  ROW_NUMBER() OVER(ORDER BY ConversationID DESC) AS number, * FROM ConversationView where ConversationVisable = 1 and OwnerID = @OwnerID ) " +
                           "AS TempTable WHERE number BETWEEN @startRowIndex AND @endRowIndex";

            SqlConnection _connect = _connectData.GetConnect();
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@OwnerID", memberID);
            _cmd.Parameters.AddWithValue("@startRowIndex", _startRowIndex);
            _cmd.Parameters.AddWithValue("@endRowIndex", _endRowIndex);
            DataTable _dt = _connectData.GetDataTable(_cmd);
            return _dt;
        }

        public int? TotalConversationOfOneMember(string memberID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            _connect.Open();

            // Counts from the Conversation table itself rather than the view, using the same
            // visibility and owner conditions as GetConversationPaged.
            string _sql = "SELECT COUNT(*)FROM [Conversation] WHERE ConversationVisable =1 and OwnerID = @OwnerID";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@OwnerID", memberID);
            object result = _cmd.ExecuteScalar();
            _connect.Close();

            // ExecuteScalar gives null when there is no row and DBNull for a NULL value, and
            // either one becomes null. Any other result is the int produced by COUNT and is
            // unboxed as such.
            if (result == null || result.GetType() == typeof(DBNull))
            {
                return null;
            }
            else
                return (int)result;
        }

        public DataTable GetConversationByID(string conversationID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            // Only a visible conversation is returned, so a hidden or unknown ID gives an empty
            // table rather than an error.
            string _sql = "select * from ConversationView where ConversationID = @ConversationID and ConversationVisable =1";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@ConversationID", conversationID);
            DataTable _dt = _connectData.GetDataTable(_cmd);
            return _dt;
        }

        public DataTable GetConversationByClass(string ClassID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            // Unlike GetConversationClassPaged, this returns every visible conversation of the
            // class at once, with no ORDER BY, so the row order is not fixed.
            string _sql = "select * from ConversationView where ClassID = @ClassID and ConversationVisable =1";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@ClassID", ClassID);
            DataTable _dt = _connectData.GetDataTable(_cmd);
            return _dt;
        }

        public int? TotalConversationOfOneClass(string classID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            _connect.Open();

            // Same conditions as GetConversationClassPaged, applied to the table rather than the
            // view; the null handling matches TotalConversationOfOneMember.
            string _sql = "SELECT COUNT(*)FROM [Conversation] WHERE ConversationVisable =1 and ClassID = @ClassID";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@ClassID", classID);
            object result = _cmd.ExecuteScalar();
            _connect.Close();

            if (result == null || result.GetType() == typeof(DBNull))
            {
                return null;
            }
            else
                return (int)result;
        }

        public DataTable GetConversationClassPaged(int pageIndex, int step, string classID)
        {
            // Same page arithmetic as GetConversationPaged, filtered by class instead of owner.
            int _startRowIndex = ((pageIndex - 1) * step) + 1;
            int _endRowIndex = (_startRowIndex + step) - 1;
            string _sql = "SELECT * FROM (SELECT  ROW_NUMBER() OVER(ORDER BY ConversationID DESC) AS number, * FROM ConversationView where ConversationVisable = 1 and ClassID = @ClassID ) " +
                           "AS TempTable WHERE number BETWEEN @startRowIndex AND @endRowIndex";

            SqlConnection _connect = _connectData.GetConnect();
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@ClassID", classID);
            _cmd.Parameters.AddWithValue("@startRowIndex", _startRowIndex);
            _cmd.Parameters.AddWithValue("@endRowIndex", _endRowIndex);
            DataTable _dt = _connectData.GetDataTable(_cmd);
            return _dt;
        }

        public int? TotalUnanswerConversationOfOneParent(string ownerID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            _connect.Open();

            // Counts the owner's conversations whose IsReadOwner is 0. There is no
            // ConversationVisable condition here, so hidden conversations are included.
            string _sql = "select  COUNT(ConversationID) from  ConversationView  where  OwnerID = @OwnerID and IsReadOwner = 0";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@OwnerID", ownerID);
            object result = _cmd.ExecuteScalar();
            _connect.Close();

            if (result == null || result.GetType() == typeof(DBNull))
            {
                return null;
            }
            else
                return (int)result;
        }

        public int? TotalUnanswerConversationOfOneClass(string classID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            _connect.Open();

            // Class-side counterpart of the query above: counts conversations of the class whose
            // IsReadClass is 0, visible or not.
            string _sql = "select  COUNT(ConversationID) from  ConversationView  where  ClassID = @ClassID and IsReadClass = 0";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@ClassID", classID);
            object result = _cmd.ExecuteScalar();
            _connect.Close();

            if (result == null || result.GetType() == typeof(DBNull))
            {
                return null;
            }
            else
                return (int)result;
        }

        /// <summary>
        /// days is the day window. classID is a comma-separated list of class IDs.
        /// </summary>
        public int? CountNoticeOfLastDays(string days, string classID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            _connect.Open();

            // The command text starts empty because the IN list is only known after the loop has
            // added one parameter per class ID.
            SqlCommand _cmd = new SqlCommand("", _connect);
            _cmd.Parameters.AddWithValue("@Number", days);
            string[] _classIDs = classID.Split(',');
            string _inList = "";
            for (int i = 0; i < _classIDs.Length; i++)
            {
                // Each ID gets its own parameter. For example, "3, '5'" splits into "3" and "
                // '5'", trimming leaves 3 and 5, and the list reads "@ClassID0, @ClassID1". An
                // empty classID still yields one parameter that holds an empty string.
                _inList += (i > 0 ? ", " : "") + "@ClassID" + i;
                _cmd.Parameters.AddWithValue("@ClassID" + i, _classIDs[i].Trim(' ', '\''));
            }
            // DATEDIFF with DD counts calendar-day boundaries crossed. With days "7", a notice
            // counts when its CreateDate is today or one of the six previous days. The string
            // @Number is converted by SQL Server for the comparison.
            _cmd.CommandText = "select  COUNT(NoticeID) from  Notice  where DATEDIFF(DD, CreateDate, GETDATE()) < @Number and ClassID in (" + _inList + ")";
            object result = _cmd.ExecuteScalar();
            _connect.Close();

            if (result == null || result.GetType() == typeof(DBNull))
            {
                return null;
            }
            else
                return (int)result;
        }


        /// <summary>
        /// The flag is passed as a string, and SQL Server converts it to the column type. A value
        /// that does not convert raises an error, which the catch below logs and passes on.
        /// </summary>
        public void ChangeStatusOwner(string conversationID, string isReadOwner)
        {
            SqlConnection _connect = _connectData.GetConnect();
            try
            {
                _connect.Open();
                // Only the owner-side flag changes; an unknown conversationID updates no rows and
                // raises no error.
                string _sql = "update [Conversation] set IsReadOwner = @IsReadOwner where ConversationID = @ConversationID";
                SqlCommand _cmd = new SqlCommand(_sql, _connect);
                _cmd.Parameters.AddWithValue("@IsReadOwner", isReadOwner);
                _cmd.Parameters.AddWithValue("@ConversationID", conversationID);

                _cmd.ExecuteNonQuery();
                _cmd.Dispose();
                _connect.Close();
            }
            catch (Exception ex)
            {
                _connect.Close();
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                throw;
            }
        }
        /// <summary>
        /// This mirrors ChangeStatusOwner for the class-side flag and has the same failure
        /// handling.
        /// </summary>
        public void ChangeStatusClass(string conversationID, string isReadClass)
        {
            SqlConnection _connect = _connectData.GetConnect();
            try
            {
                _connect.Open();
                string _sql = "update [Conversation] set IsReadClass = @IsReadClass where ConversationID = @ConversationID";
                SqlCommand _cmd = new SqlCommand(_sql, _connect);
                _cmd.Parameters.AddWithValue("@IsReadClass", isReadClass);
                _cmd.Parameters.AddWithValue("@ConversationID", conversationID);

                _cmd.ExecuteNonQuery();
                _cmd.Dispose();
                _connect.Close();
            }
            catch (Exception ex)
            {
                _connect.Close();
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                throw;
            }
        }
        /// <summary>
        ///  Kiem tra cha nay la cha cua concsersation nay
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="conversationID"></param>
        /// <returns></returns>
        public Boolean checkConversationOwnerForParent(string parentID, string conversationID)
        {
            // kq stays false unless a row is found, and it is also what the catch returns.
            Boolean kq = false;
            try
            {
                // Matches on both IDs with no ConversationVisable condition, so a hidden
                // conversation still counts as owned.
                string _sql = "select * from ConversationView where OwnerID = @OwnerID and ConversationID =@ConversationID ";
                SqlCommand _cmd = new SqlCommand(_sql, _connectData.GetConnect());
                _cmd.Parameters.AddWithValue("@OwnerID", parentID);
                _cmd.Parameters.AddWithValue("@ConversationID", conversationID);
                DataTable _dt = _connectData.GetDataTable(_cmd);
                // At least one row means the parent owns the conversation; the row contents are
                // not inspected.
                if (_dt.Rows.Count > 0)
                {
                    kq = true;
                }
                _cmd.Dispose();

            }
            catch (Exception ex)
            {
                // Any failure, such as a connection or conversion error, is logged and returns
                // false, so an error reads the same as "not the owner".
                Console.WriteLine("Error error error: " + ex.StackTrace);
                return kq;
            }

            return kq;
        }
        /// <summary>
        /// Kiem tra giao vien nay la cua cua thac mac nay.
        /// </summary>
        /// <param name="classID"></param>
        /// <param name="conversationID"></param>
        /// <returns></returns>
        public Boolean checkConversationOwnerForTeacher(string classID, string conversationID)
        {
            Boolean kq = false;
            try
            {
                // Same test keyed by class: the result is true when the conversation belongs to
                // classID, visible or not, and errors also give false.
                string _sql = "select * from ConversationView where ClassID = @ClassID and ConversationID =@ConversationID ";
                SqlCommand _cmd = new SqlCommand(_sql, _connectData.GetConnect());
                _cmd.Parameters.AddWithValue("@ClassID", classID);
                _cmd.Parameters.AddWithValue("@ConversationID", conversationID);
                DataTable _dt = _connectData.GetDataTable(_cmd);
                if (_dt.Rows.Count > 0)
                {
                    kq = true;
                }
                _cmd.Dispose();

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error error error: " + ex.StackTrace);
                return kq;
            }

            return kq;
        }
       

    }
}
