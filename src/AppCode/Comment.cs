/*
 * Stores and reads user comments on products through ADO.NET. Writes go to the Comment table.
 * Reads, counts and the ownership check query CommentView, which carries MemberName, so a comment
 * can be matched to a user by name. Each method takes its connection from the shared
 * ConnectGetData helper. Writers return true or false and log exceptions to the console. Counting
 * and paging use the same ProductID filter, so their numbers agree.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace ralvenia.AppCode
{
    public class Comment
    {
        public ConnectGetData _connectData;
        public Comment()
        {
            _connectData = new ConnectGetData();
        }

        /// <summary>
        /// Supplies only ProductID, MemberID and ContentComment; any other Comment column takes its
        /// default. On an exception the connection is closed before false is returned.
        /// </summary>
        public bool CommentCreate(string productID, string memberID, string contentComment)
        {
            SqlConnection conn = this._connectData.GetConnect();
            conn.Open();
            try
            {
                string SQLcmd = "Insert into Comment (ProductID, MemberID, ContentComment) values(@ProductID, @MemberID, @ContentComment)";
                SqlCommand cmd = new SqlCommand(SQLcmd, conn);
                cmd.Parameters.AddWithValue("@ProductID", productID);
                cmd.Parameters.AddWithValue("@MemberID", memberID);
                cmd.Parameters.AddWithValue("@ContentComment", contentComment);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                conn.Close();
            }
            catch (Exception ex)
            {
                conn.Close();
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns every comment of one product in the order the view yields them, or null after
        /// logging an exception.
        /// </summary>
        public DataTable GetCommentByProductID(string productID)
        {
            SqlConnection conn = this._connectData.GetConnect();
            conn.Open();
            try
            {
                string SQLcmd = "select * from CommentView where ProductID= @ProductID";
                SqlCommand cmd = new SqlCommand(SQLcmd, conn);
                cmd.Parameters.AddWithValue("@ProductID", productID);
                DataTable myTable = this._connectData.GetDataTable(cmd);

                conn.Close();
                return myTable;

            }
            catch (Exception ex)
            {
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// Counts a product's comments with the same filter GetCommentPaged uses. COUNT(*) yields
        /// an int, so the cast below succeeds.
        /// </summary>
        public int? TotalCommentOfOneProduct(string productID)
        {
            SqlConnection conn = this._connectData.GetConnect();
            conn.Open();
            string SQLcmd = "SELECT COUNT(*)FROM CommentView where ProductID = @ProductID";
            SqlCommand cmd = new SqlCommand(SQLcmd, conn);
            cmd.Parameters.AddWithValue("@ProductID", productID);
            object result = cmd.ExecuteScalar();
            conn.Close();
            if (result == null ||
              result.GetType() == typeof(DBNull))
            {
                return null;
            }
            else
            {
                return (int)result;
            }
        }

        /// <summary>
        /// Pages one product's comments, numbered by ascending CommentID, so the oldest come first
        /// and new ones land on the highest page. pageIndex 2 with step 10 selects rows 11 to 20.
        /// </summary>
        public DataTable GetCommentPaged(int pageIndex, int step, string productID)
        {
            int startRowIndex = (pageIndex - 1) * (step) + 1;
            int endRowIndex = startRowIndex + step - 1;
            string SQLcmd = "SELECT * FROM (SELECT  ROW_NUMBER() OVER(ORDER BY CommentID) AS number, * FROM CommentView where ProductID = @ProductID ) AS TempTable WHERE number BETWEEN @startRowIndex AND @endRowIndex";
            SqlConnection conn = _connectData.GetConnect();
            conn.Open();
            SqlCommand cmd = new SqlCommand(SQLcmd, conn);
            cmd.Parameters.AddWithValue("@ProductID", productID);
            cmd.Parameters.AddWithValue("@startRowIndex", startRowIndex);
            cmd.Parameters.AddWithValue("@endRowIndex", endRowIndex);
            DataTable myTable = _connectData.GetDataTable(cmd);
            conn.Close();
            return myTable;
        }

        /// <summary>
        /// Returns true only when CommentView has a row with both this member name and this comment
        /// id. Any exception, such as a database failure, yields false.
        /// </summary>
        public bool checkCommentOwner(string username, string commentID)
        {
            bool result = false;
            try
            {
                string SQLcmd = "select * from CommentView where MemberName = @username and CommentID =@commentID ";
                SqlCommand cmd = new SqlCommand(SQLcmd, this._connectData.GetConnect());
                cmd.Parameters.AddWithValue("@username", username);
                cmd.Parameters.AddWithValue("@commentID", commentID);
                DataTable table = this._connectData.GetDataTable(cmd);
                if (table.Rows.Count > 0)
                {
                    result = true;
                }
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error error error: " + ex.StackTrace);
                return result;
            }
            return result;

        }
        /// <summary>
        /// Overwrites one comment's text by id with no ownership test of its own; that test is
        /// checkCommentOwner, which the caller runs first.
        /// </summary>
        public bool ContentCommentUpdate(string commentID, string contentComment)
        {
            SqlConnection conn = this._connectData.GetConnect();
            conn.Open();
            try
            {
                string SQLcmd = "update Comment set ContentComment = @ContentComment where CommentID = @CommentID";
                SqlCommand cmd = new SqlCommand(SQLcmd, conn);
                cmd.Parameters.AddWithValue("@ContentComment", contentComment);
                cmd.Parameters.AddWithValue("@CommentID", commentID);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                conn.Close();
            }
            catch (Exception ex)
            {
                conn.Close();
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes one comment by id. The affected-row count is not read, so an id that matches
        /// nothing still returns true; only an exception gives false.
        /// </summary>
        public bool CommentDelete(string commentID)
        {
            SqlConnection conn = this._connectData.GetConnect();
            try
            {
                string SQLcmd = "delete from Comment  where CommentID = @CommentID";
                SqlCommand cmd = new SqlCommand(SQLcmd, conn);
                cmd.Parameters.AddWithValue("@CommentID", commentID);
                conn.Open();
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                conn.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                return false;
            }
            return true;
        }
    }
}
