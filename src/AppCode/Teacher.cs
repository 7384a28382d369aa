/*
 * Extends Member with teacher queries: listing and reading teachers from TeacherDetailsView,
 * updating their profiles, creating them through the sp_TeacherInsert stored procedure, and moving
 * a set of members into a class. It declares its own ConnectGetData and General fields, which
 * Teacher's own methods use, while methods inherited from Member use the base instances. Reads go
 * through ConnectGetData.GetDataTable, and writes open and close the connection around
 * ExecuteNonQuery. New teachers get the hashed DefaultPassword and role 3, and the value the
 * procedure returns can then be passed to UpdateAvatar.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
namespace ralvenia.AppCode
{
    public class Teacher:Member
    {
        /// <summary>
        /// Hides Member's public _connectData; code that holds a Teacher through a Member reference
        /// reads the base field instead.
        /// </summary>
        public ConnectGetData _connectData;
        //khai bao cau lenh de thuc hien
        private SqlCommand _cmd;
        /// <summary>
        /// Separate from Member's private _general, which Teacher cannot reach; it is set in the
        /// constructor before any method hashes a password.
        /// </summary>
        private General _general;
        //string doi lenh sql
        private string _sql = "";

        //ket noi toi SQL Server
        public Teacher()
        {
            _connectData = new ConnectGetData();
            _cmd = new SqlCommand(_sql, _connectData.GetConnect());
            _general = new General();
        }

        public DataTable GetClassTeacher(string classID)
        {
            //create query
            string sql = "select MemberID, FullName, Avatar from Member where ClassID = @classID  and MemberVisible = 1";
            // Filters Member by ClassID and MemberVisible = 1 only, so any visible member in the
            // class is returned, not only rows of one role.
            SqlCommand cmd = new SqlCommand(sql, _connectData.GetConnect());
            cmd.Parameters.AddWithValue("@classID", classID);
            return _connectData.GetDataTable(cmd);
        }

        public DataRow GetTeacherDetails(string teacherID)
        {
            //create query
            string sql = "select * from TeacherDetailsView where memberID = @teacherID";
            SqlCommand cmd = new SqlCommand(sql, _connectData.GetConnect());
            cmd.Parameters.AddWithValue("@teacherID", teacherID);
            // Throws IndexOutOfRangeException if the ID has no row in TeacherDetailsView.
            return _connectData.GetDataTable(cmd).Rows[0];
        }

        public int UpdateTeacher(string memberName, string memberID, string fullname, string sex, string birthday, string address,
            string email, string phone, string avatar, string memberVisible, string classID)
        {
            // Returns 1 on success, the SQL Server error number on a SqlException, or 0 otherwise,
            // the same as Member.UpdateAdmin; this overload sets class and visibility but never
            // touches the password.
            try
            {
                SqlConnection connect = _connectData.GetConnect();
                //create query
                string sql = "update member " +
                "set MemberName = @memberName, fullname = @fullname, " +
                "sex = @sex, " +
                "birthday = @birthday, address = @address, email = @email, phone = @phone, " 
                + "avatar = @avatar, " +
                "classID = @classID, " +
                "MemberVisible = @memberVisible " +
                "where memberID = @memberID ";

                SqlCommand cmd = new SqlCommand(sql, connect);

                //add parameter
                cmd.Parameters.AddWithValue("@memberName", memberName);
                cmd.Parameters.AddWithValue("@fullname", fullname);
                cmd.Parameters.AddWithValue("@sex", sex);
                cmd.Parameters.AddWithValue("@birthday", birthday);
                cmd.Parameters.AddWithValue("@address", address);
                cmd.Parameters.AddWithValue("@email", email);
                cmd.Parameters.AddWithValue("@phone", phone);
                cmd.Parameters.AddWithValue("@avatar", avatar);
                cmd.Parameters.AddWithValue("@classID", classID);
                cmd.Parameters.AddWithValue("@memberVisible", memberVisible);
                cmd.Parameters.AddWithValue("@memberID", memberID);

                connect.Open();
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                connect.Close();
            }
            catch (SqlException e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message);
                return e.Number;
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message);
                return 0;
            }
            return 1;
        }
        internal bool UpdateTeacher(string memberID, string sex, string birthday, string address, string email, string phone, string pass)
        {
            // This overload updates only the contact fields and, when pass is not empty, the
            // password, which is stored as its SHA-256 hash; any exception gives false.
            try
            {
                SqlConnection connect = _connectData.GetConnect();

                string sql = "";

                if (pass == "")
                {
                    //khong doi pass
                    sql = "update member " +
                    "set sex = @sex, " +
                    "birthday = @birthday, address = @address, email = @email, phone = @phone " +
                    "where memberID = @memberID ";
                }
                else
                {
                    //doi pass
                    sql = "update member " +
                   "set sex = @sex, " +
                   "birthday = @birthday, address = @address, email = @email, pass = @pass, phone = @phone " +
                   "where memberID = @memberID ";
                }


                SqlCommand cmd = new SqlCommand(sql, connect);

                cmd.Parameters.AddWithValue("@sex", sex);
                cmd.Parameters.AddWithValue("@birthday", birthday);
                cmd.Parameters.AddWithValue("@address", address);
                cmd.Parameters.AddWithValue("@email", email);
                cmd.Parameters.AddWithValue("@phone", phone);          
                cmd.Parameters.AddWithValue("@memberID", memberID);

                // Bound only in the branch whose SQL contains @pass.
                if (pass != "")
                {
                    string hashPass = _general.ComputeHash(pass, new System.Security.Cryptography.SHA256CryptoServiceProvider());
                    cmd.Parameters.AddWithValue("@pass", hashPass);
                }

                connect.Open();
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                connect.Close();
            }

            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message);
                return false;
            }
            return true;
        }

        public DataTable GetTeacherList(string memberVisible)
        {
            // "-1" returns teachers of every visibility, and any other value filters on
            // MemberVisible.
            string sql;
            SqlCommand cmd;
            //create query
            if (memberVisible == "-1")
            {
                sql = "select MemberID, FullName, Avatar, MemberVisible, ClassName, Birthday from TeacherDetailsView";
                cmd = new SqlCommand(sql, _connectData.GetConnect());
                cmd.Parameters.AddWithValue("@memberVisible", memberVisible);
                return _connectData.GetDataTable(cmd);
            }
            else
            {
                sql = "select MemberID, FullName, Avatar, MemberVisible, ClassName, Birthday from TeacherDetailsView where MemberVisible = @memberVisible";
                cmd = new SqlCommand(sql, _connectData.GetConnect());
                cmd.Parameters.AddWithValue("@memberVisible", memberVisible);
                return _connectData.GetDataTable(cmd);
            }
        }

        internal int CreateTeacher(string memberName, string fullname, string sex, string birthday, string address,
            string email, string phone, string classID)
        {
            SqlConnection connect = _connectData.GetConnect();

            SqlCommand cmd1 = new SqlCommand
            ("select COUNT(MemberID) as CountRecord from Member where MemberName = @memberName ", connect);
            cmd1.Parameters.AddWithValue("@memberName", memberName);
            // Counts existing members with this name; a duplicate makes the method return -99
            // without inserting anything.
            int countRecord = Convert.ToInt16(_connectData.GetDataTable(cmd1).Rows[0]["CountRecord"].ToString());
            if (countRecord > 0)
            {
                //MemberName has already had in DB 
                return -99;
            }
            else
            {
                // variable to collect memberID from stored procedure on exit
                int memMaxID = -1;
                // Every new teacher starts with the hashed DefaultPassword from the application
                // settings.
                string pass = _general.ComputeHash(System.Configuration.ConfigurationManager.AppSettings["DefaultPassword"], new System.Security.Cryptography.SHA256CryptoServiceProvider());

                SqlCommand cmd = new SqlCommand("sp_TeacherInsert", connect);
                cmd.CommandType = CommandType.StoredProcedure;

                //add parameters   
                cmd.Parameters.Add("@classID", SqlDbType.NVarChar).Value = classID;
                // Role 3 is always assigned here; GetAdminPermissionList never offers this role.
                cmd.Parameters.Add("@roleID", SqlDbType.NVarChar).Value = 3;
                cmd.Parameters.Add("@memberName", SqlDbType.NVarChar).Value = memberName;
                cmd.Parameters.Add("@pass", SqlDbType.NVarChar).Value = pass;
                cmd.Parameters.Add("@fullname", SqlDbType.NVarChar).Value = fullname;
                cmd.Parameters.Add("@sex", SqlDbType.NVarChar).Value = sex;
                cmd.Parameters.Add("@birthday", SqlDbType.NVarChar).Value = birthday;
                cmd.Parameters.Add("@address", SqlDbType.NVarChar).Value = address;
                cmd.Parameters.Add("@email", SqlDbType.NVarChar).Value = email;
                cmd.Parameters.Add("@phone", SqlDbType.NVarChar).Value = phone;

                // Captures the procedure's RETURN value; memMaxID is only the key used to read it
                // back after execution.
                SqlParameter ParameterReturnValue = new SqlParameter("memMaxID", SqlDbType.Int, 4);
                ParameterReturnValue.Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add(ParameterReturnValue);

                //open connection and execute stored procedure
                connect.Open();
                // The finally closes the connection even when execution or parsing throws, and the
                // exception still reaches the caller, since nothing catches it.
                try
                {
                    cmd.ExecuteNonQuery();
                    // The procedure's return value becomes the method's result; for example, a
                    // return of 42 makes the method return 42, which callers can pass to
                    // UpdateAvatar.
                    memMaxID = int.Parse(cmd.Parameters["memMaxID"].Value.ToString());
                    cmd.Dispose();
                }
                finally
                {
                    connect.Close();
                }

                return memMaxID;
            }
        }

        /// <summary>
        /// Overload of Member.UpdateAvatar that takes the int from CreateTeacher; it runs on
        /// Teacher's own connection source.
        /// </summary>
        internal void UpdateAvatar(int maxMemID, string teacherAvatar)
        {
            SqlConnection connect = _connectData.GetConnect();
            SqlCommand cmd = new SqlCommand("update Member set avatar = @avatar where MemberID = @memberID", connect);
            cmd.Parameters.AddWithValue("@avatar", teacherAvatar);
            cmd.Parameters.AddWithValue("@memberID", maxMemID);
            connect.Open();
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            connect.Close();
        }

        internal DataTable GetAvailableTeacherList(string classID)
        {
            SqlConnection connect = _connectData.GetConnect();
            // The explicit "ClassID is null" test is needed because NULL <> @classID is never true
            // in SQL, so teachers without a class would otherwise be dropped.
            string sql = "select * from TeacherDetailsView where MemberVisible = 1 and (ClassID <> @classID or ClassID is null)";
            SqlCommand cmd = new SqlCommand(sql, connect);
            cmd.Parameters.AddWithValue("@classID", classID);
            return _connectData.GetDataTable(cmd);
        }

        internal void KidChangeClass(string classID, string chosenKidList)
        {
            SqlConnection connect = _connectData.GetConnect();

            SqlCommand cmd = new SqlCommand();
            List<string> kidParams = new List<string>();
            // A null list is treated as empty; for example, "'12', '15'" splits into two IDs.
            string[] kidIDs = (chosenKidList ?? "").Split(',');
            for (int i = 0; i < kidIDs.Length; i++)
            {
                // Strips spaces and single quotes, so both 12 and '12' are accepted, and blank
                // entries are skipped.
                string kidID = kidIDs[i].Trim().Trim('\'');
                if (kidID == "")
                {
                    continue;
                }
                // Names use the split index, so skipped blanks leave gaps ("12,,15" gives @kidID0
                // and @kidID2); each name still appears only once.
                string paramName = "@kidID" + i;
                kidParams.Add(paramName);
                cmd.Parameters.AddWithValue(paramName, kidID);
            }
            // Returning here avoids running an UPDATE with an empty IN list, which SQL Server
            // rejects as a syntax error.
            if (kidParams.Count == 0)
            {
                //no kid chosen: nothing to move
                return;
            }

            // Only the generated parameter names are joined into the SQL, never the IDs;
            // "'12','15'" yields "where MemberID in (@kidID0, @kidID1)".
            string sql = "update Member set " +
                "ClassID = @classID " +
                "where MemberID in (" + string.Join(", ", kidParams) + ")";

            // CommandText and Connection are set after the loop because the IN list is known only
            // once all IDs are bound.
            cmd.CommandText = sql;
            cmd.Connection = connect;

            cmd.Parameters.AddWithValue("@classID", classID);

            connect.Open();
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            connect.Close();
        }
    }
}
