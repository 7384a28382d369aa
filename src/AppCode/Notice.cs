/*
 * Stores and reads class notices in SQL Server. Each method takes a connection from the
 * ConnectGetData instance made in the constructor and runs one parameterized statement against the
 * Notice table or the NoticeView view. TotalNoticeOfOneClass and GetNoticePaged both accept a
 * comma-separated list of class ids and share AddClassIDParameters to turn it into one parameter
 * per id, so they agree on which notices a list selects. Failures are reported differently per
 * method: NoticeCreate rethrows, while NoticeDelete and checkNoticeOwnerForTeacher return false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace ralvenia.AppCode
{
    public class Notice
    {
        /// <summary>
        /// Shared data helper that supplies the connections and fills DataTables for every method
        /// here.
        /// </summary>
        public ConnectGetData _connectData;
        public Notice()
        {
            _connectData = new ConnectGetData();
        }
        //---------------------------------for admin
        /// <summary>
        /// Tao mot thong bao
        /// </summary>
        /// <param name="classID"></param>
        /// <param name="memberID"></param>
        /// <param name="content"></param>
        public void NoticeCreate(string classID, string memberID, string content)
        {
            SqlConnection _sqlCon = _connectData.GetConnect();
            try
            {
                // The insert lists no columns, so the three values must follow the table's column
                // order, with the last column left to its default.
                string sql = "insert Notice values (@ClassID, @MemberID, @MessageContent, default)";
                SqlCommand cmd = new SqlCommand(sql, _sqlCon);
                cmd.Parameters.AddWithValue("@ClassID", classID);
                cmd.Parameters.AddWithValue("@MemberID", memberID);
                cmd.Parameters.AddWithValue("@MessageContent", content);
                _sqlCon.Open();
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                _sqlCon.Close();
            }
            catch (Exception ex)
            {
                // Closes the connection before rethrowing, so the caller still sees the failure.
                _sqlCon.Close();
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                throw;
            }

        }
        /// <summary>
        /// Tạo tham số cho danh sách mã lớp, cách nhau bởi dấu phẩy
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="classID"></param>
        /// <returns></returns>
        private static string AddClassIDParameters(SqlCommand cmd, string classID)
        {
            // Null becomes an empty string, and splitting an empty string still yields one empty
            // item, so the IN list is never empty. Example: "3, 5" gives @classID0 = "3" and
            // @classID1 = "5" after trimming, and returns "@classID0,@classID1".
            string[] items = (classID ?? "").Split(',');
            string[] names = new string[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                names[i] = "@classID" + i;
                // Parameters are added to the caller's command, which is why callers create the
                // command before composing the SQL text with the returned names.
                cmd.Parameters.AddWithValue(names[i], items[i].Trim());
            }
            return string.Join(",", names);
        }
        /// <summary>
        /// Tổng số thông báo của một số lọc bất kỳ
        /// </summary>
        /// <param name="classID"></param>
        /// <returns></returns>
        public int? TotalNoticeOfOneClass(string classID)
        {
            SqlConnection _sqlCon = _connectData.GetConnect();
            _sqlCon.Open();
            SqlCommand cmd = new SqlCommand();
            string sql = "SELECT COUNT(*) FROM Notice WHERE  ClassID in (" + AddClassIDParameters(cmd, classID) + ")";
            cmd.CommandText = sql;
            cmd.Connection = _sqlCon;
            object result = cmd.ExecuteScalar();
            _sqlCon.Close();
            // ExecuteScalar returns null when there is no first row and DBNull for a SQL NULL;
            // both become null here.
            if (result == null || result.GetType() == typeof(System.DBNull)) { return null; }

            // COUNT(*) comes back from SQL Server as an int, which this unboxing cast requires.
            return (int)result;
        }
        /// <summary>
        /// Lấy tin có phân trang trong tin tức
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="step"></param>
        /// <param name="classID"></param>
        /// <returns></returns>
        public DataTable GetNoticePaged(int pageIndex, int step, string classID)
        {
            // Pages are numbered from 1 and both bounds are inclusive: pageIndex 3 with step 10
            // gives rows 21 to 30, while pageIndex 0 gives -9 to 0, which matches no row because
            // ROW_NUMBER starts at 1.
            int startRowIndex = ((pageIndex - 1) * step +1);
            int endRowIndex = startRowIndex + step - 1;
            SqlConnection _sqlCon = _connectData.GetConnect();
            SqlCommand cmd = new SqlCommand();
            // Rows are numbered over NoticeView with the highest NoticeID first, then the outer
            // query keeps only the requested window.
            string sql = "SELECT * FROM (SELECT  ROW_NUMBER() OVER(ORDER BY NoticeID DESC) AS number, * FROM NoticeView where ClassID in (" + AddClassIDParameters(cmd, classID) + ") ) AS TempTable WHERE number BETWEEN @startRowIndex AND @endRowIndex";
            cmd.CommandText = sql;
            cmd.Connection = _sqlCon;
            cmd.Parameters.AddWithValue("@startRowIndex", startRowIndex);
            cmd.Parameters.AddWithValue("@endRowIndex", endRowIndex);
            DataTable _table = _connectData.GetDataTable(cmd);
            return _table;
        }
        /// <summary>
        /// xoá một thông báo
        /// </summary>
        /// <param name="noticeID"></param>
        /// <returns></returns>
        public bool NoticeDelete(string noticeID)
        {
            SqlConnection _sqlCon = _connectData.GetConnect();
            _sqlCon.Open();
            try
            {
                string sql = "delete from Notice  where NoticeID = @NoticeID";
                SqlCommand cmd = new SqlCommand(sql, _sqlCon);
                cmd.Parameters.AddWithValue("@NoticeID", noticeID);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                _sqlCon.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                return false;
            }
            // True means only that no exception occurred; it is also returned when no notice had
            // that id, since the affected-row count is ignored.
            return true;

        }
        /// <summary>
        /// check xem teacher do có phải chính chủ Notice hay không
        /// </summary>
        /// <param name="teacherID"></param>
        /// <param name="noticeID"></param>
        /// <returns></returns>
        public bool checkNoticeOwnerForTeacher(string teacherID, string noticeID)
        {
            // Starts false, so both a query with no row matching the TeacherID and NoticeID pair
            // and any exception report the teacher as not the owner.
            bool valid = false;
            try
            {
                string sql = "select * from Notice where TeacherID = @TeacherID and NoticeID =@NoticeID ";

                SqlCommand cmd = new SqlCommand(sql, _connectData.GetConnect());
                cmd.Parameters.AddWithValue("@TeacherID", teacherID);
                cmd.Parameters.AddWithValue("@NoticeID", noticeID);
                DataTable _table = _connectData.GetDataTable(cmd);
                if (_table.Rows.Count > 0)
                {
                    valid = true;                
                }
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error error error: " + ex.StackTrace);
                return valid;
            }
            return valid;
        }

        /// <summary>
        /// Lay lst thong bao
        /// </summary>
        /// <param name="classID"></param>
        /// <returns></returns>
        internal DataTable GetClassNotice(string classID)
        {
            SqlConnection _sqlCon = _connectData.GetConnect();
            // Unlike the paged methods, this matches a single class id exactly and returns all its
            // notices with no ordering.
            string sql = "SELECT * FROM NoticeView WHERE  ClassID = @classID";
            SqlCommand cmd = new SqlCommand(sql, _sqlCon);
            cmd.Parameters.AddWithValue("@classID", classID);
            return _connectData.GetDataTable(cmd);
        }
    }
}
