/*
 * Manages wall posts written for a kid. It creates, reads, edits and deletes posts, pages through
 * a kid's wall, counts posts and unread posts, marks posts read for a parent, and checks which
 * teacher wrote a post. Every method builds a parameterised command on a connection from
 * _connectData. Table reads go through _connectData.GetDataTable, and the other methods open and
 * close the connection themselves. Read state is counted and changed through KidWallParentView
 * using ParentID, KidID and IsRead, while authorship is checked on the KidWall table. Create,
 * update and WallDelete report failure as false, whereas DeleteKidWall lets errors propagate.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace ralvenia.AppCode
{
    public class KidWall
    {
         public ConnectGetData _connectData;
         public KidWall()
        {
            _connectData = new ConnectGetData();
        }

         public bool KidWallCreate(string teacherID, string kidID, string content)
         {
             SqlConnection _connect = _connectData.GetConnect();
             try
             {
                 

                 // With no column list, the values bind by column order: teacher, kid, content,
                 // one column left at its default, then the literal 0.
                 string _sql = "insert KidWall values (@teacherID, @kidID, @content, default,0)";

                 SqlCommand _cmd = new SqlCommand(_sql, _connect);
                 _cmd.Parameters.AddWithValue("@teacherID", teacherID);
              
                 _cmd.Parameters.AddWithValue("@kidID", kidID);
                 _cmd.Parameters.AddWithValue("@content", content);

                 _connect.Open();
                 _cmd.ExecuteNonQuery();
                 _cmd.Dispose();
                 _connect.Close();

              
                 return true;
             }
             catch (Exception ex)
             {
                 // On any failure the connection is closed, the stack trace is logged, and false
                 // is returned instead of throwing.
                 _connect.Close();
                 Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                 return false;
             }
         }

         internal DataTable GetKidWall(string kidID)
         {
             SqlConnection _connect = _connectData.GetConnect();
             // There is no ORDER BY, so row order is not fixed; GetWallPaged is the read that
             // orders newest first.
             string _sql = "select * from KidWallView where KidID = @kidID";
             SqlCommand _cmd = new SqlCommand(_sql, _connect);
             _cmd.Parameters.AddWithValue("@kidID", kidID);
             return _connectData.GetDataTable(_cmd);
         }

         internal DataRow GetOneRecordOfKidWall(string kidWallID)
         {
             SqlConnection _connect = _connectData.GetConnect();
             string _sql = "select * from KidWall where KidWallID = @kidWallID";
             SqlCommand _cmd = new SqlCommand(_sql, _connect);
             _cmd.Parameters.AddWithValue("@kidWallID", kidWallID);
             // Rows[0] throws when no post has this kidWallID.
             return _connectData.GetDataTable(_cmd).Rows[0];
         }

         internal bool KidWallUpdate(string kidWallID, string teacherID, string  content)
         {
             SqlConnection _connect = _connectData.GetConnect();
             try
             {
                 // TeacherID is replaced along with the content. An unknown kidWallID updates
                 // nothing and still returns true.
                 string _sql = "update KidWall set TeacherID=@teacherID, Content=@content where KidWallID=@kidWallID";

                 SqlCommand _cmd = new SqlCommand(_sql, _connect);
                 _cmd.Parameters.AddWithValue("@kidWallID", kidWallID);
                 _cmd.Parameters.AddWithValue("@teacherID", teacherID);
                 _cmd.Parameters.AddWithValue("@content", content);
              
                 _connect.Open();
                 _cmd.ExecuteNonQuery();
                 _cmd.Dispose();
                 _connect.Close();
                 return true;
             }
             catch (Exception ex)
             {
                 _connect.Close();
                 Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                 return false;
             }
         }
         internal void DeleteKidWall(string kidWallID)
         {
             SqlConnection _connect = _connectData.GetConnect();

             string _sql = "Delete KidWall  where KidWallID = @kidWallID ";
             SqlCommand _cmd = new SqlCommand(_sql, _connect);
             _cmd.Parameters.AddWithValue("@kidWallID", kidWallID);
             _connect.Open();
             // try/finally closes the connection whether or not the delete succeeds, and any error
             // still reaches the caller.
             try
             {
                 _cmd.ExecuteNonQuery();
                 _cmd.Dispose();
             }
             finally
             {
                 _connect.Close();
             }
         }




  

       
        /// <summary>
        /// Tong so wall cua be
        /// </summary>
        /// <param name="kidID"></param>
        /// <returns></returns>
        public int? TotalWallOfOneKid(string kidID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            _connect.Open();

            // Counts every post of the kid in the KidWall table, read or not, using the kid filter
            // that GetWallPaged applies to the view.
            string _sqlAll = "SELECT COUNT(*) FROM KidWall WHERE  KidID = @KidID";
            SqlCommand _cmdAll = new SqlCommand(_sqlAll, _connect);
            _cmdAll.Parameters.AddWithValue("@KidID", kidID);
            object result = _cmdAll.ExecuteScalar();
            _connect.Close();

            if (result == null || result.GetType() == typeof(DBNull))
            {
                return null;
            }
            else
                return (int)result;
        }

        /// <summary>
        /// Lay wall cua be theo trang
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="step"></param>
        /// <returns></returns>
        public DataTable GetWallPaged(int pageIndex, int step, string kidID)
        {
            // pageIndex 2 with step 5 gives rows 6 to 10 of the kid's posts, numbered by
            // descending KidWallID. A pageIndex of 0 or less gives no rows.
            int _startRowIndex = ((pageIndex - 1) * step) + 1;
            int _endRowIndex = (_startRowIndex + step) - 1;
            string _sql = "SELECT * FROM (SELECT  ROW_NUMBER() OVER(ORDER BY KidWallID DESC) AS number, * FROM KidWallView where KidID = @KidID ) " +
                           "AS TempTable WHERE number BETWEEN @startRowIndex AND @endRowIndex";

            SqlConnection _connect = _connectData.GetConnect();
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@KidID", kidID);
            _cmd.Parameters.AddWithValue("@startRowIndex", _startRowIndex);
            _cmd.Parameters.AddWithValue("@endRowIndex", _endRowIndex);
            DataTable _dt = _connectData.GetDataTable(_cmd);
            return _dt;
        }


        public int? TotalUnseenWallOfKids(String parentID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            _connect.Open();

            // Counts rows with IsRead = 0 across every kid linked to this parent in
            // KidWallParentView.
            string _sql = "select  COUNT(KidWallID) from  KidWallParentView  where  ParentID = @ParentID and IsRead = 0 ";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@ParentID", parentID);
            object result = _cmd.ExecuteScalar();
            _connect.Close();

            if (result == null || result.GetType() == typeof(DBNull))
            {
                return null;
            }
            else
                return (int)result;
        }
        public int? TotalUnseenWallOfOneKid(string kidID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            _connect.Open();

            // Counts unread rows of the kid without limiting them to one parent, unlike
            // TotalUnseenWallOfKids.
            string _sql = "select  COUNT(KidWallID) from  KidWallParentView  where  KidID = @KidID and IsRead = 0 ";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@KidID", kidID);
            object result = _cmd.ExecuteScalar();
            _connect.Close();

            if (result == null || result.GetType() == typeof(DBNull))
            {
                return null;
            }
            else
                return (int)result;
        }



        public void ChangeWallStatus(String parentID, string kidID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            _connect.Open();
            // Updates through the view, which SQL Server allows only when the changed column maps
            // to one base table. Only this parent's unread rows for this kid are set to 1, so
            // calling it again changes nothing further.
            string _sql = "update KidWallParentView set IsRead =1 where ParentID =@ParentID and IsRead =0 and KidID=@KidID";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@ParentID", parentID);
            _cmd.Parameters.AddWithValue("@KidID", kidID);
            _cmd.ExecuteNonQuery();
            _cmd.Dispose();
            _connect.Close();
        }

        public bool CheckWallOwner(string teacherID, string wallID)
        {
            Boolean kq = false;
            try
            {
                // The result is true only when the post exists and its TeacherID matches. Errors
                // are logged and yield false.
                string _sql = "select  * from KidWall where KidWallID = @KidWallID and TeacherID =@TeacherID ";
                SqlCommand _cmd = new SqlCommand(_sql, _connectData.GetConnect());
                _cmd.Parameters.AddWithValue("@KidWallID", wallID);
                _cmd.Parameters.AddWithValue("@TeacherID", teacherID);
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

        public bool WallDelete(string wallID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            // Open sits outside the try, so a connection failure throws instead of returning
            // false. A failing delete is logged and returns false, and an unknown wallID still
            // returns true.
            _connect.Open();
            try
            {
                string _sql = "delete from KidWall  where KidWallID = @KidWallID";
                SqlCommand _cmd = new SqlCommand(_sql, _connect);
                _cmd.Parameters.AddWithValue("@KidWallID", wallID);
               
                _cmd.ExecuteNonQuery();
                _cmd.Dispose();
                _connect.Close();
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
