/*
 * Creates, edits, lists and counts parent accounts, which are Member rows given roleID 4.
 * CreateParent first checks that the login name is unused, then inserts through sp_ParentInsert
 * and returns the new member's ID, which ParentCreate uses for a later UpdateAvatar call.
 * Passwords are stored as SHA-256 hashes from General.ComputeHash, both for the default password
 * at creation and for a new one set through the short UpdateParent overload. GetParentPaged and
 * TotalParentOfOneSearchTimes take the same five search filters, so a page of results and the
 * total count describe one search.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.SqlClient;

using System.Security.Cryptography;

namespace ralvenia.AppCode
{
    public class Parent : Member
    {
        public ConnectGetData _connectData;

        /// <summary>
        /// The constructor gives this command empty SQL; CreateParent replaces it with its own
        /// stored-procedure command before use.
        /// </summary>
        SqlCommand _cmd;

        /// <summary>
        /// Provides ComputeHash for the SHA-256 password hashes.
        /// </summary>
        General _general;

        string _sql = "";

        public Parent()
        {
            _connectData = new ConnectGetData();
            _cmd = new SqlCommand(_sql, _connectData.GetConnect());

            _general = new General();
        }

        /// <summary>
        /// Returns -99 when a member with this login name already exists. Otherwise it returns the
        /// value sp_ParentInsert RETURNs, read through the memMaxID ReturnValue parameter, which
        /// ParentCreate treats as the new MemberID when positive.
        /// </summary>
        internal int CreateParent(string memberName, string fullname, string sex, string birthday, string address, string email, string phone, string career)
        {
            SqlConnection conn = _connectData.GetConnect();

            SqlCommand cmdm = new SqlCommand("select COUNT(MemberID) as CountRecord from Member where MemberName = @memberName ", conn);
            cmdm.Parameters.AddWithValue("@memberName", memberName);

            // COUNT always yields exactly one row, so Rows[0] exists; any count above zero means
            // the name is taken.
            int total = Convert.ToInt16(_connectData.GetDataTable(cmdm).Rows[0]["CountRecord"].ToString());

            if (total > 0)
            {
                return -99;
            }
            else
            {
                int maxMemID = -1;

                // Every new parent gets the default password of web.config's appSettings
                // (DefaultPassword), stored only as its SHA-256 hash.
                string hashPass = _general.ComputeHash(System.Configuration.ConfigurationManager.AppSettings["DefaultPassword"], new SHA256CryptoServiceProvider());

                _cmd = new SqlCommand("sp_ParentInsert", conn);
                _cmd.CommandType = System.Data.CommandType.StoredProcedure;
                // Role 4 is the role ParentKidList.aspx requires before it loads a parent's
                // children.
                _cmd.Parameters.Add("@roleID", SqlDbType.NVarChar).Value = 4;
                _cmd.Parameters.Add("@memberName", SqlDbType.NVarChar).Value = memberName;
                _cmd.Parameters.Add("@pass", SqlDbType.NVarChar).Value = hashPass;
                _cmd.Parameters.Add("@fullname", SqlDbType.NVarChar).Value = fullname;
                _cmd.Parameters.Add("@sex", SqlDbType.NVarChar).Value = sex;
                _cmd.Parameters.Add("@birthday", SqlDbType.NVarChar).Value = birthday;
                _cmd.Parameters.Add("@address", SqlDbType.NVarChar).Value = address;
                _cmd.Parameters.Add("@email", SqlDbType.NVarChar).Value = email;
                _cmd.Parameters.Add("@phone", SqlDbType.NVarChar).Value = phone;
                _cmd.Parameters.Add("@career", SqlDbType.NVarChar).Value = career;

                SqlParameter param = new SqlParameter("memMaxID", SqlDbType.Int, 4);
                param.Direction = ParameterDirection.ReturnValue;
                _cmd.Parameters.Add(param);

                // The connection is opened only for the procedure call and closed in finally, so
                // it is released even when the call or the parse of the return value throws. Those
                // exceptions still reach the caller.
                conn.Open();
                try
                {
                    _cmd.ExecuteNonQuery();

                    maxMemID = int.Parse(_cmd.Parameters["memMaxID"].Value.ToString());

                    _cmd.Dispose();
                }
                finally
                {
                    conn.Close();
                }

                return maxMemID;
            }
        }


        /// <summary>
        /// Overwrites every profile column of one Member row, including login name, avatar and
        /// visibility. Returns 1 on success, the SqlException's error Number when the database
        /// rejects the update, and 0 for any other exception, so the result is a code, not a
        /// boolean.
        /// </summary>
        public int UpdateParent(string memberName, string memberID, string fullname, string sex, string birthday, string address, string email, string phone, string avatar, string career, string memberVisible)
        {
            try
            {
                SqlConnection conn = _connectData.GetConnect();
                string sql1 = "update Member set " +
                                                "MemberName = @memberName, " +
                                                " Fullname = @fullname, " +
                                                " Sex = @sex, " +
                                                " Birthday = @birthday, " +
                                                " Address = @address, " +
                                                " Email = @email, " +
                                                " Phone = @phone, " +
                                                " Avatar = @avatar, " +
                                                " Career = @career, " +
                                                " MemberVisible = @memberVisible " +
                                                " where MemberID = @memberID ";

                SqlCommand cmd1 = new SqlCommand(sql1, conn);
                cmd1.Parameters.AddWithValue("@memberName", memberName);
                cmd1.Parameters.AddWithValue("@fullname", fullname);
                cmd1.Parameters.AddWithValue("@sex", sex);
                cmd1.Parameters.AddWithValue("@birthday", birthday);
                cmd1.Parameters.AddWithValue("@address", address);
                cmd1.Parameters.AddWithValue("@email", email);
                cmd1.Parameters.AddWithValue("@phone", phone);
                cmd1.Parameters.AddWithValue("@avatar", avatar);
                cmd1.Parameters.AddWithValue("@career", career);
                cmd1.Parameters.AddWithValue("@MemberVisible", memberVisible);
                cmd1.Parameters.AddWithValue("@memberID", memberID);

                conn.Open();
                cmd1.ExecuteNonQuery();
                cmd1.Dispose();
                conn.Close();
            }
            catch (SqlException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                //E_000357 => memberName Already Exist Xóa bớt một vài ký tự đặc biệt sẽ ko bị lỗi khi insert vào cơ sở dữ liệu
                //E_000358 => Nếu Email đã tồn tại
                return ex.Number;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return 0;
            }

            //No Error
            return 1;
        }

        /// <summary>
        /// Sets the avatar file name on one member row; ParentCreate calls it after CreateParent
        /// once the image is saved. There is no try block, so a database error propagates; in
        /// ParentCreate it reaches the click handler's catch.
        /// </summary>
        internal void UpdateAvatar(int maxMemID, string parentAvatar)
        {
            SqlConnection conn = _connectData.GetConnect();

            string sql1 = "update Member set avatar = @avatar where MemberID = @memberID";
            SqlCommand cmd1 = new SqlCommand(sql1, conn);

            cmd1.Parameters.AddWithValue("@avatar", parentAvatar);
            cmd1.Parameters.AddWithValue("@memberID", maxMemID);

            conn.Open();
            cmd1.ExecuteNonQuery();
            cmd1.Dispose();
            conn.Close();
        }

        /// <summary>
        /// Same page arithmetic as the album list: pageIndex 2 with step 20 gives rows 21 to 40.
        /// The range and the filter strings all go to sp_ParentList typed as NVarChar.
        /// </summary>
        public DataTable GetParentPaged(int pageIndex, int step, string fullName, string memberName, string email, string phone, string allKid)
        {
            int startRowIndex = (pageIndex - 1) * step + 1;
            int endRowIndex = startRowIndex + step - 1;


            SqlConnection conn = _connectData.GetConnect();

            SqlCommand cmd = new SqlCommand("sp_ParentList", conn);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Parameters.Add("@startRowIndex", SqlDbType.NVarChar).Value = startRowIndex;
            cmd.Parameters.Add("@endRowIndex", SqlDbType.NVarChar).Value = endRowIndex;
            cmd.Parameters.Add("@fullName", SqlDbType.NVarChar).Value = fullName;
            cmd.Parameters.Add("@memberName", SqlDbType.NVarChar).Value = memberName;
            cmd.Parameters.Add("@email", SqlDbType.NVarChar).Value = email;
            cmd.Parameters.Add("@phone", SqlDbType.NVarChar).Value = phone;
            cmd.Parameters.Add("@allKid", SqlDbType.NVarChar).Value = allKid;

            DataTable _dtt = _connectData.GetDataTable(cmd);

            return _dtt;
        }


        /// <summary>
        /// Counts parents for the same five filters GetParentPaged takes, giving the page count for
        /// that search. Returns null when the procedure yields nothing or DBNull; the (int?) cast
        /// needs the scalar to be an int.
        /// </summary>
        public int? TotalParentOfOneSearchTimes(string fullName, string memberName, string email, string phone, string allKid)
        {
            SqlConnection conn = _connectData.GetConnect();

            conn.Open();

            SqlCommand cmd = new SqlCommand("sp_CountParentList", conn);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Parameters.Add("@fullName", SqlDbType.NVarChar).Value = fullName;
            cmd.Parameters.Add("@memberName", SqlDbType.NVarChar).Value = memberName;
            cmd.Parameters.Add("@email", SqlDbType.NVarChar).Value = email;
            cmd.Parameters.Add("@phone", SqlDbType.NVarChar).Value = phone;
            cmd.Parameters.Add("@allKid", SqlDbType.NVarChar).Value = allKid;

            object Total = cmd.ExecuteScalar();

            conn.Close();

            if (Total == null || Total.GetType() == typeof(System.DBNull))
            {
                return null;
            }
            else
            {
                return (int?)Total;
            }
        }

        /// <summary>
        /// Updates the contact fields of one member and, only when pass is non-empty, its password.
        /// An empty pass selects the statement without the pass column, so the stored hash stays
        /// unchanged. Otherwise pass is hashed with SHA-256, as in CreateParent. Returns true on
        /// success and false after any exception.
        /// </summary>
        internal bool UpdateParent(string memberID, string sex, string birthday, string address, string email, string phone, string career, string pass)
        {
            try
            {
                SqlConnection conn = _connectData.GetConnect();
                string sql1 = "";
                if (pass == "")
                {
                    sql1 = @"update member set sex = @sex, 
                                                    birthday = @birthday, 
                                                    address = @address, 
                                                    email = @email,   
                                                    career = @career,
                                                    phone = @phone
                                                    where memberID = @memberID ";
                }
                else
                {
                    sql1 = @"update member set sex = @sex, 
                                                    birthday = @birthday, 
                                                    address = @address, 
                                                    email = @email,   
                                                    career = @career,
                                                    pass = @pass,
                                                    phone = @phone
                                                    where memberID = @memberID ";
                }


                SqlCommand cmd1 = new SqlCommand(sql1, conn);
                cmd1.Parameters.AddWithValue("@sex", sex);
                cmd1.Parameters.AddWithValue("@birthday", birthday);
                cmd1.Parameters.AddWithValue("@address", address);
                cmd1.Parameters.AddWithValue("@email", email);
                cmd1.Parameters.AddWithValue("@phone", phone);
                cmd1.Parameters.AddWithValue("@career", career);
                cmd1.Parameters.AddWithValue("@memberID", memberID);
                // @pass is added only in the branch whose SQL refers to it, matching the statement
                // chosen above.
                if (pass != "")
                {
                    string hashPass = _general.ComputeHash(pass, new SHA256CryptoServiceProvider());
                    cmd1.Parameters.AddWithValue("@pass", hashPass);
                }

                conn.Open();
                cmd1.ExecuteNonQuery();
                cmd1.Dispose();
                conn.Close();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reports a parent's children as a code: "1" for no linked kid rows, "2" when at least one
        /// kid is visible, and "3" when kids exist but none is visible. With KidVisible rows False,
        /// True the loop stops at the second row on "2". With False, False it ends on "3". With
        /// zero rows, or a null table, the initial "1" stays.
        /// </summary>
        public string CheckParentAvailability(string ParentID)
        {
            string result = "1";
            //Check if the parent has alived children

            SqlConnection conn = _connectData.GetConnect();
            string sql = "select KidVisible from dbo.ParentKidListView where KidID  is not null and MemberID = @MemberID";
            SqlCommand cmd = new SqlCommand(sql, conn);
            // A null ParentID is sent as DBNull rather than left unset.
            cmd.Parameters.AddWithValue("@MemberID", (object)ParentID ?? DBNull.Value);

            DataTable _dt = _connectData.GetDataTable(cmd);

            if (_dt == null)
            {
                result = "1";
            }
            else
            {
                for (int i = 0; i < _dt.Rows.Count; i++)
                {
                    // KidVisible is read through ToString, so a bit column's true value compares
                    // as the string "True".
                    if (_dt.Rows[i]["KidVisible"].ToString() == "True")
                    {
                        result = "2";
                        break;
                    }
                    else
                    {
                        result = "3";
                    }
                }
            }

            return result;
        }


    }
}
