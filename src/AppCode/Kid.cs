/*
 * Reads and writes kid records. It builds lists of kids per class, per parent or per teacher,
 * looks up single kids, creates kids through a stored procedure, updates them, moves them between
 * classes, hides them and deletes them. Each method builds its own SqlCommand on a connection from
 * _connectData. Reads return a DataTable or DataRow through _connectData.GetDataTable, and writes
 * open, execute and close the connection themselves. Class lists filter on KidVisible = 1, so
 * hidden kids drop out of them while parent lists keep them. CreateKid returns the integer that
 * sp_KidInsert gives back, and UpdateAvatar matches its int argument against KidID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace ralvenia.AppCode
{
    public class Kid
    {
        /// <summary>
        /// Source of every connection and of every table read in this class.
        /// </summary>
        public ConnectGetData _connectData;
        private SqlCommand _cmd;
        private String _sql = "";
        private General _general;
        public Kid()
        {
            _connectData = new ConnectGetData();
            _cmd = new SqlCommand(_sql, _connectData.GetConnect());
            _general = new General();
        }

        /// <summary>
        /// Lay danh sach be trong lop, hien thi trong popup "Cập nhật danh sách bé về lớp nay"
        /// </summary>
        /// <param name="classID"></param>
        /// <returns></returns>
        public DataTable GetAvailableKidsList(String classID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            // ClassID <> @classID is unknown, not true, when ClassID is NULL, so the extra "or
            // ClassID is null" is what lets kids with no class appear. The result is every visible
            // kid not already in classID.
            string _sql = "select * from KidDetailsView where KidVisible = 1 and (ClassID <> @classID or ClassID is null)";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@classID", classID);
            return _connectData.GetDataTable(_cmd);
        }

        /// <summary>
        /// Tra ve danh sach be 1 lop theo ClassID.
        /// </summary>
        /// <param name="classID"></param>
        /// <returns></returns>
        public DataTable GetKidClassList(String classID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            // Only visible kids of the class are listed; kids hidden by KidDisable or
            // SetKidVisible drop out.
            string _sql = "select * from KidDetailsView where KidVisible = 1 and ClassID = @classID";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@classID", classID);
            return _connectData.GetDataTable(_cmd);
        }
        /// <summary>
        /// Tra ve danh sach be trong 1 lop, dung de hien thang combo phia trong group chat
        /// </summary>
        /// <param name="classID"></param>
        /// <returns></returns>
        public DataTable GetClassKids(string classID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            // Reads the Kid table directly and builds FullName as last name, a space, then first
            // name, so last "A" and first "B" give "A B". Under SQL Server's default null
            // handling, a NULL part makes FullName NULL.
            string _sql = "select KidID, (KidLastName +' ' + KidFirstName) as FullName, KidAvatar from Kid where ClassID = @classID and KidVisible = 1";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@classID", classID);
            return _connectData.GetDataTable(_cmd);
        }

        /// <summary>
        /// LẤy thông tin bé theo kidID. 
        /// </summary>
        /// <param name="kidID"></param>
        /// <returns></returns>
        public DataRow GetKidInformation(String kidID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            string _sql = "select * from KidDetailsView where KidID = @kidID";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@kidID", kidID);
            // Indexing Rows[0] throws when the table has no rows, so callers must pass an existing
            // kidID. Any rows after the first are ignored.
            return _connectData.GetDataTable(_cmd).Rows[0];
        }

        public DataRow GetKidInformationOfClass(String kidID, String classID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            string _sql = "select * from KidDetailsView where KidID = @kidID and ClassID = @classID";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@kidID", kidID);
            _cmd.Parameters.AddWithValue("@classID", classID);

            DataTable _dt = _connectData.GetDataTable(_cmd);
            // Returns the row only when exactly one row matches. No match, or more than one, gives
            // null, which is how a kid outside classID is told apart.
            if (_dt.Rows.Count == 1)
                return _dt.Rows[0];
            else
                return null;
        }

        public DataRow GetKidInformationOfParent(String kidID, String memberID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            string _sql = "select * from KidDetailsView where KidID = @kidID and memberID = @memberID";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@kidID", kidID);
            _cmd.Parameters.AddWithValue("@memberID", memberID);

            DataTable _dt = _connectData.GetDataTable(_cmd);
            // Same exactly-one-row rule as GetKidInformationOfClass, keyed on memberID instead of
            // the class.
            if (_dt.Rows.Count == 1)
                return _dt.Rows[0];
            else
                return null;
        }

        /// <summary>
        /// tạo cháu ở trường
        /// </summary>
        /// <returns></returns>
        internal int CreateKid(string parentID, string classID, string kidFirstName, string kidLastName, string kidSex, string birthday, string mother, string father)
        {
            SqlConnection _connect = _connectData.GetConnect();
            int maxKidID = -1;
            // Runs sp_KidInsert. Every argument is sent as NVarChar, including birthday, so SQL
            // Server converts them to the procedure's own parameter types.
            SqlCommand _cmd = new SqlCommand("sp_KidInsert", _connect);
            _cmd.CommandType = CommandType.StoredProcedure;
            _cmd.Parameters.Add("@parentID", SqlDbType.NVarChar).Value = parentID;
            
            _cmd.Parameters.Add("@classID", SqlDbType.NVarChar).Value = classID;
            _cmd.Parameters.Add("@kidFirstName", SqlDbType.NVarChar).Value = kidFirstName;
            _cmd.Parameters.Add("@kidLastName", SqlDbType.NVarChar).Value = kidLastName;
            _cmd.Parameters.Add("@kidSex", SqlDbType.NVarChar).Value = kidSex;
            _cmd.Parameters.Add("@birthday", SqlDbType.NVarChar).Value = birthday;
            _cmd.Parameters.Add("@mother", SqlDbType.NVarChar).Value = mother;
            _cmd.Parameters.Add("@father", SqlDbType.NVarChar).Value = father;
           
            // The ReturnValue parameter receives the integer the procedure returns. It is read
            // back by the name "kidMaxID" after execution, so the two strings must match.
            SqlParameter maxID = new SqlParameter("kidMaxID", SqlDbType.Int, 4);
            maxID.Direction = ParameterDirection.ReturnValue;
            _cmd.Parameters.Add(maxID);
            _connect.Open();
            _cmd.ExecuteNonQuery();
            // The return value is turned into a string and parsed back. Whenever ExecuteNonQuery
            // succeeds, the -1 start value is replaced.
            maxKidID = int.Parse(_cmd.Parameters["kidMaxID"].Value.ToString());
            _cmd.Dispose();
            _connect.Close();
            return maxKidID;
        }




        //update kid
        public bool UpdateKid(string kidID ,string kidFirstName, string kidLastName, string kidSex, string kidBirthday, string mother, string father, string kidAvatar, string kidVisible, string classID)
        {
            try
            {
                SqlConnection _connect = _connectData.GetConnect();
                // Rewrites every editable column, including ClassID and KidVisible, so callers
                // must pass the current values of fields they do not mean to change. Updatedate is
                // reset to its column default.
                string _sql = "update Kid set KidFirstName = @kidFirstName, KidLastName = @kidLastName, "
                              + "KidSex = @kidSex, KidBirthday = @kidBirthday, Mother = @mother, Father = @father, KidAvatar = @kidAvatar, KidVisible = @kidVisible, ClassID = @classID, "
                              + "Updatedate = default where KidID = @kidID ";
                SqlCommand _cmd = new SqlCommand(_sql, _connect);
                _cmd.Parameters.AddWithValue("@kidFirstName", kidFirstName);
               
                _cmd.Parameters.AddWithValue("@kidLastName", kidLastName);
                _cmd.Parameters.AddWithValue("@kidSex", kidSex);
                _cmd.Parameters.AddWithValue("@kidBirthday", kidBirthday);
                _cmd.Parameters.AddWithValue("@mother", mother);
                _cmd.Parameters.AddWithValue("@father", father);
                _cmd.Parameters.AddWithValue("@kidAvatar", kidAvatar);
                _cmd.Parameters.AddWithValue("@kidVisible", kidVisible);
                _cmd.Parameters.AddWithValue("@classID", classID);
                _cmd.Parameters.AddWithValue("@kidID", kidID);
                _connect.Open();
                _cmd.ExecuteNonQuery();
                _cmd.Dispose();
                _connect.Close();

            }
            catch (Exception ex)
            {
                // Any failure is printed and reported as false instead of being thrown. True only
                // means the statement ran, even if no row has this kidID.
                Console.WriteLine(ex.Message);
                return false;
            }
            return true;
        }

        //get parentKids

        internal DataTable GetParentKids(string _parentID)
        {
            SqlConnection _connect = _connectData.GetConnect();
            // Returns all of the parent's kids regardless of KidVisible, with FullName built as in
            // GetClassKids.
            string _sql = "select *, (KidLastName + ' ' + KidFirstName) as FullName from Kid where ParentID = @parentID";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@parentID", _parentID);
            return _connectData.GetDataTable(_cmd);
        }

        internal void UpdateAvatar(int maxKidID, string kidAvatar)
        {
            SqlConnection _connect = _connectData.GetConnect();
            // Sets only KidAvatar of the kid whose KidID equals maxKidID; all other columns are
            // untouched.
            SqlCommand _cmd = new SqlCommand("update Kid set KidAvatar = @avatar where KidID = @kidID", _connect);
            _cmd.Parameters.AddWithValue("@avatar", kidAvatar);
            _cmd.Parameters.AddWithValue("@kidID", maxKidID); 
            _connect.Open();
            _cmd.ExecuteNonQuery();
            _cmd.Dispose();
            _connect.Close();
        }

        /// <summary>
        /// chosenKidList is comma-separated. Each ID is trimmed of spaces and quotes and bound
        /// separately, as in CountNoticeOfLastDays.
        /// </summary>
        internal void KidChangeClass(string classID, string chosenKidList)
        {
            SqlConnection _connect = _connectData.GetConnect();
            SqlCommand _cmd = new SqlCommand("", _connect);
            string[] _kidIDs = chosenKidList.Split(',');
            string _inList = "";
            for (int i = 0; i < _kidIDs.Length; i++)
            {
                _inList += (i > 0 ? ", " : "") + "@kidID" + i;
                _cmd.Parameters.AddWithValue("@kidID" + i, _kidIDs[i].Trim(' ', '\''));
            }
            // The class parameter is added after the loop. Parameters bind by name, not position,
            // so this order does not matter.
            _cmd.CommandText = "update Kid set  ClassID = @classID where KidID in (" + _inList + ")";
            _cmd.Parameters.AddWithValue("@classID", classID);
            _connect.Open();
            _cmd.ExecuteNonQuery();
            _cmd.Dispose();
            _connect.Close();
        }


        internal void KidDisable(string _classID, string chosenKidList)
        {
            SqlConnection _connect = _connectData.GetConnect();
            SqlCommand _cmd = new SqlCommand("", _connect);
            string[] _kidIDs = chosenKidList.Split(',');
            string _inList = "";
            for (int i = 0; i < _kidIDs.Length; i++)
            {
                _inList += (i > 0 ? ", " : "") + "@kidID" + i;
                _cmd.Parameters.AddWithValue("@kidID" + i, _kidIDs[i].Trim(' ', '\''));
            }
            // Hides the listed kids by setting KidVisible to 0 rather than deleting them. The IDs
            // are split, trimmed and bound the same way as in KidChangeClass.
            _cmd.CommandText = "update Kid set  KidVisible = 0 where KidID in (" + _inList + ")";
            _connect.Open();
            _cmd.ExecuteNonQuery();
            _cmd.Dispose();
            _connect.Close();
        }

        public void SetKidVisible(string kidID, string kidVisible)
        {
            SqlConnection _connect = _connectData.GetConnect();
            // The flag is sent as a string and converted by SQL Server; an unknown kidID changes
            // nothing.
            string _sql = "update kid set KidVisible = @kidVisible  where KidID = @kidID ";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@kidVisible", kidVisible);
            _cmd.Parameters.AddWithValue("@kidID", kidID);
            _connect.Open();
            _cmd.ExecuteNonQuery();
            _cmd.Dispose();
            _connect.Close();

            
            return;            
        }

        //tra ve danh sach hoc sinh 
        internal DataTable GetKidList(String kidVisible)
        {
            // Filters on the given visibility, so "1" lists the kids shown in class lists and "0"
            // the ones hidden by KidDisable.
            string _sql = "select KidID, KidFirstName, KidLastName, KidBirthday, KidVisible, ClassName, FullName, KidAvatar from KidDetailsView where KidVisible = @kidVisible";
            SqlCommand _cmd = new SqlCommand(_sql, _connectData.GetConnect());
            _cmd.Parameters.AddWithValue("@kidVisible", kidVisible);
            return _connectData.GetDataTable(_cmd);
        }

        //ajax used in set kid  avatar
        internal DataTable GetTeacherKidList(string memberID)
        {
            String _sql = "select * from TeacherKidListView where MemberID = @memberID";
            SqlCommand _cmd = new SqlCommand(_sql, _connectData.GetConnect());
            _cmd.Parameters.AddWithValue("@memberID", memberID);
            return _connectData.GetDataTable(_cmd);
        }
        // dung ajax lay duoc kidID de goi ham ajax trong javascript trong taomoi.ascx
        internal DataTable GetParentKidList(string memberID)
        {
            // Drops rows of the view whose KidID is null, so only rows that carry a kid come back.
            String _sql = "select KidID, KidLastName, KidFirstName, KidAvatar from ParentKidListView where MemberID = @memberID and KidID is not null";
            SqlCommand _cmd = new SqlCommand(_sql, _connectData.GetConnect());
            _cmd.Parameters.AddWithValue("@memberID", memberID);
            return _connectData.GetDataTable(_cmd);
        }
        internal void DeleteKid(string kidID)
        {
            

            SqlConnection _connect = _connectData.GetConnect();

            // Removes the row outright, unlike KidDisable. Any database error propagates to the
            // caller.
            string _sql = "Delete Kid where KidID = @kidID ";
            SqlCommand _cmd = new SqlCommand(_sql, _connect);
            _cmd.Parameters.AddWithValue("@kidID", kidID);
            _connect.Open();
            _cmd.ExecuteNonQuery();
            _cmd.Dispose();
            _connect.Close();
        }
    }
}
