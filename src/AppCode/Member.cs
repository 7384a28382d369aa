/*
 * Manages member accounts in SQL Server: login lookup, menu permission checks, creating and
 * updating members and administrators, passwords, avatars and visibility. Each method builds a
 * parameterized SqlCommand on a connection from ConnectGetData. Reads pass the command to
 * GetDataTable, while writes open and close the connection around ExecuteNonQuery. UpdateAdmin,
 * ResetDefaultPass and CreateAdmin store passwords as SHA-256 hashes made by General.ComputeHash,
 * and CheckPass compares against such hashes. New and reset accounts use the DefaultPassword
 * application setting. Some methods return bool or int codes, while the DataRow lookups and
 * several writes let exceptions propagate.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Policy;
using System.Security.Cryptography;
using System.Diagnostics;

namespace ralvenia.AppCode
{
    public class Member
    {
        /// <summary>
        /// Used by all Member methods; Teacher declares its own field with this name, so methods
        /// inherited from Member keep using this one.
        /// </summary>
        public ConnectGetData _connectData;
        /// <summary>
        /// Hashing helper used wherever a password is written or checked.
        /// </summary>
        private General _general = new General();


        //ket noi toi SQL Server
        public Member()
        {
            _connectData = new ConnectGetData();
        }

        //Kiem tra Login
        public MemberObjectForAuthorrization checkLogin(string username, string password)
        {
            // Returned on every path; IsAuthorized is assigned only after a matching row has been
            // read and every column converted.
            MemberObjectForAuthorrization memberObj = new MemberObjectForAuthorrization();
            try
            {
                //tra loi chuoi ket noi toi SQL Server
                string sql = "select * from Member where MemberName=@username and Pass=@Password";
                SqlCommand cmd = new SqlCommand(sql, _connectData.GetConnect());
                cmd.Parameters.AddWithValue("@username", username);
                cmd.Parameters.AddWithValue("@Password", password);
                DataTable dt = _connectData.GetDataTable(cmd);
                // If more than one row matches the name and password, only the first row is read.
                if (dt.Rows.Count > 0)
                {
                    //gan gia tri vao member
                    memberObj.MemberID = dt.Rows[0]["MemberID"].ToString();
                    memberObj.username = dt.Rows[0]["MemberName"].ToString();
                    memberObj.Fullname = dt.Rows[0]["FullName"].ToString();
                    // Convert.ToInt16 and Convert.ToBoolean throw on DBNull, which sends control
                    // to the catch; IsAuthorized is set last, so it is not set true in that case.
                    memberObj.RoleID = Convert.ToInt16(dt.Rows[0]["RoleID"]);
                    memberObj.Avatar = dt.Rows[0]["Avatar"].ToString();
                    memberObj.ClassID = dt.Rows[0]["ClassID"].ToString();
                    memberObj.MemberVisible = Convert.ToBoolean(dt.Rows[0]["MemberVisible"]);
                    memberObj.IsAuthorized = true;
                }
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                // The error is only logged and the same object is returned, so to the caller a
                // database failure looks like a rejected login.
                Console.WriteLine("Error error error: " + ex.StackTrace);
                return memberObj;
            }
           
            //tra loi member
            return memberObj;
        }
        //Create Member
        public bool MemberCreate(int roleID, string memberName, string pass, string fullName, int sex,string birthday,
        string address, string email, string phone, string avatar, string career)
        {
            // Any exception, such as one caused by a missing or duplicate value, ends in false,
            // with the stack trace written to the console.
            try
            {
                //tra loi chuoi ket noi toi SQL Server
                string sql = "Insert into Member(RoleID, MemberName, Pass, FullName, Sex," +
                    "Birthday, Address, Email, Phone, Avatar, Career )" +
                " values(@RoleID, @MemberName, @Pass, @FullName, @Sex," +
                    " @Birthday, @Address, @Email, @Phone, @Avatar, @Career)";
                SqlCommand cmd = new SqlCommand(sql, _connectData.GetConnect());
                cmd.Parameters.AddWithValue("@RoleID", roleID);
                cmd.Parameters.AddWithValue("@MemberName", memberName);
                cmd.Parameters.AddWithValue("@Pass", pass);
                cmd.Parameters.AddWithValue("@FullName", fullName);
                // Sex is bound here as an int, while the other member write methods pass it as a
                // string.
                cmd.Parameters.AddWithValue("@Sex", sex);
                cmd.Parameters.AddWithValue("@Birthday", birthday);
                cmd.Parameters.AddWithValue("@Address", address);
                cmd.Parameters.AddWithValue("@Email", email);
                cmd.Parameters.AddWithValue("@Phone", phone);
                cmd.Parameters.AddWithValue("@Avatar", avatar);
                cmd.Parameters.AddWithValue("@Career", career);
                
                cmd.ExecuteNonQuery();
                cmd.Dispose();
               
            }
            catch (Exception ex)
            {
                //tra ve ket qua fasle cho ham xu ly ket qua
                Console.WriteLine("Co loiiii: " + ex.StackTrace);
                return false;
            }
            //tra ket qua treu
            return true;
        }

        // kiem tra nguoi dung dang nhap bang tai khoan phan quyen quan tri
        public bool checkAuthorized(int roleID, int menuListID)
        {
            // Stays false unless at least one Role_MenuList row links the role to the menu item.
            bool result = false;
            try
            {
                //tra loi chuoi ket noi toi SQL Server

                string sql = "select * from Role_MenuList where RoleID=@roleID and MenuListID=@menuListID";
                SqlCommand cmd = new SqlCommand(sql, _connectData.GetConnect());
                cmd.Parameters.AddWithValue("@roleID", roleID);
                cmd.Parameters.AddWithValue("@menuListID", menuListID);
                DataTable dt = _connectData.GetDataTable(cmd);
                // Any count above zero grants access; for example, roleID 2 with menuListID 5
                // passes only if the pair (2, 5) exists in the table.
                if (dt.Rows.Count > 0)
                {
                    result = true;
                }
                cmd.Dispose();

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error error error: " + ex.StackTrace);
                // A failed query denies access instead of throwing.
                return false;
            }

            return result;
        }

        public DataTable GetClassByParent(string MemberID)
        {
            // Obtained outside the try so it stays in scope for the Dispose call after the table
            // is filled.
            SqlConnection connect = _connectData.GetConnect();
            try
            {
                SqlCommand cmd = new SqlCommand("sp_ParentClass", connect);
                cmd.CommandType = CommandType.StoredProcedure;
                // The value is bound explicitly as NVarChar for the stored procedure's @memberID
                // parameter.
                cmd.Parameters.Add("@memberID", SqlDbType.NVarChar).Value = MemberID;
                DataTable dt = _connectData.GetDataTable(cmd);
                // Disposed after GetDataTable returns; a DataTable is disconnected, so the
                // returned data stays usable.
                connect.Dispose();
                return dt;
            }
            catch (SqlException e)
            {
                Console.WriteLine("SQL Error" + e.Message);
                // Only a SqlException becomes a null result; any other exception propagates, so
                // callers must check for null and also be ready to catch.
                return null;
            }
        }

        internal DataRow loadAvatar(string memberID)
        {
            SqlConnection connect = _connectData.GetConnect();
            SqlCommand cmd = new SqlCommand("select * from Member where MemberID = @memberID", connect);
            cmd.Parameters.AddWithValue("@memberID", memberID);
            // Returns the whole member row, not only the avatar, and Rows[0] throws if the ID does
            // not exist.
            return _connectData.GetDataTable(cmd).Rows[0];
        }

        /// <summary>
        /// There is no try/catch, so a failed update throws to the caller; an ID that matches no
        /// row changes nothing and reports nothing.
        /// </summary>
        internal void UpdateAvatar(string maxMemID, string memberAvatar)
        {
            SqlConnection connect = _connectData.GetConnect();
            SqlCommand cmd = new SqlCommand("update Member set avatar = @avatar where MemberID = @memberID", connect);
            cmd.Parameters.AddWithValue("@avatar", memberAvatar);
            cmd.Parameters.AddWithValue("@memberID", maxMemID);
            connect.Open();
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            connect.Close();
        }

        internal DataRow GetAdminDetails(string adminID)
        {
            string sql = "select * from AdminDetailsView where MemberID = @memberID";
            SqlCommand cmd = new SqlCommand(sql, _connectData.GetConnect());
            cmd.Parameters.AddWithValue("@memberID", adminID);
            // Reads from AdminDetailsView and throws if the member has no row there.
            return _connectData.GetDataTable(cmd).Rows[0];
        }

        internal int UpdateAdmin(string memberID, string memberName, string fullname, string sex, string birthday, string address,
            string email, string phone, string pass, string career, string avatar)
        
        {
            // Returns 1 on success, the SQL Server error number for a SqlException, or 0 for any
            // other exception, so callers can tell a database rejection apart from other failures.
            try
            {
                SqlConnection connect = _connectData.GetConnect();

                string sql = "";

                // An empty pass selects the statement without the Pass column, which leaves the
                // stored password unchanged.
                if (pass == "")
                {
                    //khong doi pass
                    sql = "update Member " +
                    "set MemberName = @memberName, FullName = @fullname, " +
                    "Sex = @sex, " +
                    "Birthday = @birthday, Address = @address, Email = @email, Phone = @phone, Career = @career, " +
                    "Avatar = @avatar " +
                    " where MemberID = @memberID ";
                }
                else
                {
                    //doi pass
                    sql = "update Member " +
                    "set MemberName = @memberName, FullName = @fullname, " +
                   "Sex = @sex, " +
                   "Birthday = @birthday, Address = @address, Email = @email, Phone = @phone, Career = @career, " +
                    "Pass = @pass, Avatar = @avatar " +
                    " where MemberID = @memberID ";
                }


                SqlCommand cmd = new SqlCommand(sql, connect);

                cmd.Parameters.AddWithValue("@memberName", memberName);
                cmd.Parameters.AddWithValue("@fullname", fullname);
                cmd.Parameters.AddWithValue("@sex", sex);
                cmd.Parameters.AddWithValue("@birthday", birthday);
                cmd.Parameters.AddWithValue("@address", address);
                cmd.Parameters.AddWithValue("@email", email);
                cmd.Parameters.AddWithValue("@phone", phone);
                cmd.Parameters.AddWithValue("@career", career);
                cmd.Parameters.AddWithValue("@avatar", avatar);

                cmd.Parameters.AddWithValue("@memberID", memberID);
                // @pass is added only when the chosen statement uses it, and the plain text is
                // replaced by its SHA-256 hash before binding.
                if (pass != "")
                {
                    string hashPass = _general.ComputeHash(pass, new SHA256CryptoServiceProvider());
                    cmd.Parameters.AddWithValue("@pass", hashPass);
                }
                
                connect.Open();
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                connect.Close();
            }
            catch (SqlException e)
            {
                Debug.WriteLine(e.Message);
                return e.Number;
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
                return 0;
            }
            return 1;
        }
        internal bool CheckPass(string memberID, string pass)
        {
            // The candidate password is hashed the same way UpdateAdmin stores it, so the query
            // compares hash with hash.
            string hashPass = _general.ComputeHash(pass, new SHA256CryptoServiceProvider());

            SqlConnection connect = _connectData.GetConnect();
            SqlCommand cmd = new SqlCommand("select Count(*) from Member where Pass = @pass and MemberID = @memberID", connect);
            cmd.Parameters.AddWithValue("@pass", hashPass);
            cmd.Parameters.AddWithValue("@memberID", memberID);
            DataTable dt = _connectData.GetDataTable(cmd);
            // Count(*) returns one row with one column, which Int16.Parse reads; for example, "1"
            // gives 1 and true below, and "0" gives false.
            int kq = Int16.Parse(dt.Rows[0][0].ToString());
            if (kq > 0)
            {
                return true;
            }
            else { return false; }
        }

        /// <summary>
        /// memberVisible is bound as a string, and there is no error handling, so exceptions reach
        /// the caller.
        /// </summary>
        public void SetMemberVisible(string memberID, string memberVisible)
        {
          
            SqlConnection connect = _connectData.GetConnect();

            string sql = "update Member " +
            "set MemberVisible = @memberVisible " +
            " where MemberID = @memberID ";


            SqlCommand cmd = new SqlCommand(sql, connect);

            cmd.Parameters.AddWithValue("@memberVisible", memberVisible);

            cmd.Parameters.AddWithValue("@memberID", memberID);

            connect.Open();
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            connect.Close();
        
        }

        public DataTable GetAdminList(string memberVisible, string memberID)
        {
            //create query
            string sql = "";

            // Only the member whose ID is the string "1" sees role 2 accounts, while everyone else
            // sees roles other than 1 and 2; role 1 rows never appear in either list.
            if (memberID == "1")
            {
                //memberID = 1 is administrator => can edit sub administrator
                sql = "select MemberID, MemberName, FullName, Avatar, MemberVisible, RoleName, Birthday, RoleID " +
                          "from AdminDetailsView " +
                          "where MemberVisible = @memberVisible and RoleID <> 1";
            }
            else
            {
                sql = "select MemberID, MemberName, FullName, Avatar, MemberVisible, RoleName, Birthday, RoleID " +
               "from AdminDetailsView " +
               "where MemberVisible = @memberVisible and RoleID <> 1 and RoleID <> 2";
            }


            SqlCommand cmd = new SqlCommand(sql, _connectData.GetConnect());

            // memberVisible is the only parameter bound; memberID only decides which statement
            // runs.
            cmd.Parameters.AddWithValue("@memberVisible", memberVisible);

            return _connectData.GetDataTable(cmd);
        }

        internal bool SetAdminRole(string memberID, string roleID)
        {
            try
            {
                // Returns true once the update runs, whether or not memberID matched a row; any
                // exception gives false.
                SqlConnection connect = _connectData.GetConnect();

                string sql = "update Member " +
                "set RoleID = @roleID " +
                " where MemberID = @memberID ";


                SqlCommand cmd = new SqlCommand(sql, connect);

                cmd.Parameters.AddWithValue("@roleID", roleID);

                cmd.Parameters.AddWithValue("@memberID", memberID);

                connect.Open();
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                connect.Close();
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);              
                return false;
            }
            return true;
        }

        internal void ResetDefaultPass(string memberID)
        {
            // The new password is the hash of the DefaultPassword entry in the application
            // settings, not a value from the caller.
            string hashPass = _general.ComputeHash(System.Configuration.ConfigurationManager.AppSettings["DefaultPassword"], new SHA256CryptoServiceProvider()); 
            SqlConnection connect = _connectData.GetConnect();
            SqlCommand cmd = new SqlCommand("update Member set pass = @pass where MemberID = @memberID", connect);
            cmd.Parameters.AddWithValue("@pass", hashPass);
            cmd.Parameters.AddWithValue("@memberID", memberID);
            connect.Open();
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            connect.Close();
        }

        internal int CreateAdmin(string roleID, string memberName, string fullname, string sex, string birthday, string address,
            string email, string phone, string pass)
        {
            try
            {
                // The pass argument is overwritten here, so every administrator created by this
                // method starts with the hashed DefaultPassword.
                pass = _general.ComputeHash(System.Configuration.ConfigurationManager.AppSettings["DefaultPassword"], new SHA256CryptoServiceProvider());
                SqlConnection connect = _connectData.GetConnect();
                // Avatar, Career, ClassID and MemberVisible are left out of the insert.
                SqlCommand cmd = new SqlCommand("insert into Member(RoleID, MemberName, Pass, FullName, Sex, Birthday, [Address], Email, Phone) values(@roleID, @memberName, @pass, @fullname, @sex, @birthday, @address, @email, @phone)", connect);

                cmd.Parameters.AddWithValue("@roleID", roleID);
                cmd.Parameters.AddWithValue("@memberName", memberName);
                cmd.Parameters.AddWithValue("@pass", pass);
                cmd.Parameters.AddWithValue("@fullname", fullname);
                cmd.Parameters.AddWithValue("@sex", sex);
                cmd.Parameters.AddWithValue("@birthday", birthday);
                cmd.Parameters.AddWithValue("@address", address);
                cmd.Parameters.AddWithValue("@email", email);
                cmd.Parameters.AddWithValue("@phone", phone);
                connect.Open();
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                connect.Close();
            }
            catch(SqlException  e)
            {
                Debug.WriteLine(e.Message);
                // Uses the same return values as UpdateAdmin: 1 for success, the SQL Server error
                // number, or 0 for any other exception.
                return e.Number;
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
                return 0;
            }
            return 1;
        }

        internal DataTable GetAdminPermissionList(string roleID)
        {
            // Follows the same rule as GetAdminList: roleID "1" may assign any role except 3 and
            // 4, and any other role also loses roles 1 and 2.
            if(roleID == "1")
            {
                return _connectData.GetDataTable("select * from MemberRole where RoleID <> 3 and RoleID <> 4");
            }
            else
            {
                return _connectData.GetDataTable("select * from MemberRole where RoleID <> 1 and RoleID <> 2 and RoleID <> 3 and RoleID <> 4 ");
            }
        }

        public DataRow GetMemberDetails(string parentID)
        {
            //create query
            string sql = "select * from Member where memberID = @parentID";


            SqlCommand cmd = new SqlCommand(sql, _connectData.GetConnect());

            cmd.Parameters.AddWithValue("@parentID", parentID);

            // Looks the ID up in the memberID column of Member; Rows[0] throws if no member
            // matches.
            return _connectData.GetDataTable(cmd).Rows[0];
        }


    }
}
