/*
 * Reads and writes class records and the school-information record in SQL Server. Every method
 * builds a parameterized SqlCommand on a connection obtained from the instance's ConnectGetData.
 * Queries pass that command to GetDataTable, while writes open the connection, run ExecuteNonQuery
 * and close it themselves. The write methods catch every exception and report the outcome as a
 * bool. The lookups that return a DataRow let errors reach the caller, including the case where no
 * row is found.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace ralvenia.AppCode
{
    public class Class
    {
        /// <summary>
        /// Set in the constructor and used by every method of the instance to get connections and
        /// fill tables, so it must exist before any query runs.
        /// </summary>
        public ConnectGetData _connectData;
        //khai bao cau lenh de thuc hien
        private SqlCommand _cmd;
        //string doi lenh sql
        private string _sql = "";

        //ket noi toi SQL Server
        public Class()
        {
            _connectData = new ConnectGetData();
            _cmd = new SqlCommand(_sql, _connectData.GetConnect());
        }
        //Create Class
        public bool ClassCreate(string classCategoryID, string className, string classPosition)
        {
            // Any failure, from opening the connection to the insert itself, is caught below and
            // turned into false, so callers only ever see the bool.
            try
            {
                SqlConnection connect = _connectData.GetConnect();
                //tra loi chuoi ket noi toi SQL Server
                string sql = "Insert into Class(classCategoryID, ClassName, ClassPosition)" +
                " values(@classCategoryID, @className, @classPosition)";
                SqlCommand cmd = new SqlCommand(sql, connect);
                // Values are bound as parameters instead of being joined into the SQL text, and
                // AddWithValue infers the SQL type from the .NET string.
                cmd.Parameters.AddWithValue("@classCategoryID", classCategoryID);
                cmd.Parameters.AddWithValue("@className", className);
                cmd.Parameters.AddWithValue("@classPosition", classPosition);
                // The connection is opened only after all parameters are bound, and it is closed
                // right after the single statement runs.
                connect.Open();
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                connect.Close();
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

        //lay danh danh sach lop
        public DataTable GetClassList(string classCategoryID)
        {
            // The value "0" selects every class; any other value, for example "3", returns only
            // rows whose ClassCategoryID equals "3".
            if (classCategoryID == "0")
            {
                return _connectData.GetDataTable("select * from Class");
            }
            else
            {
                SqlCommand cmd = new SqlCommand("select * from Class where ClassCategoryID = @classCategoryID", _connectData.GetConnect());
                // A null category is sent as an empty string, because a parameter added with a
                // null value has no value, and the command would fail when run.
                cmd.Parameters.AddWithValue("@classCategoryID", classCategoryID ?? "");
                return _connectData.GetDataTable(cmd);
            }
        }
        // lay thong tin lop
        public DataRow GetClassInformation(string classID)
        {
            //create query
            string sql = "select * from Class where classID = @classID";


            SqlCommand cmd = new SqlCommand(sql, _connectData.GetConnect());

            cmd.Parameters.AddWithValue("@classID", classID);

            // Rows[0] throws IndexOutOfRangeException when no class has this ID, so callers must
            // pass an existing ID or handle that exception.
            return _connectData.GetDataTable(cmd).Rows[0];
        }

        public bool UpdateClass(string classID, string classCategoryID, string className, string classPosition)
        {
            // Returns true once the update runs, even if no row matches classID; only an exception
            // yields false.
            try
            {
                SqlConnection connect = _connectData.GetConnect();

                string sql = "update Class " +
                "set ClassCategoryID = @classCategoryID, " +
               "ClassName = @className, " +
               "ClassPosition = @classPosition " +
                " where ClassID = @classID ";


                SqlCommand cmd = new SqlCommand(sql, connect);

                cmd.Parameters.AddWithValue("@ClassCategoryID", classCategoryID);
                cmd.Parameters.AddWithValue("@ClassName", className);
                cmd.Parameters.AddWithValue("@ClassPosition", classPosition);

                cmd.Parameters.AddWithValue("@ClassID", classID);


                connect.Open();
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                connect.Close();
            }


            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
            return true;
        }

        internal DataRow GetSchoolInformation()
        {
            //create query
            string sql = "select top(1) * from SchoolInformation";


            SqlCommand cmd = new SqlCommand(sql, _connectData.GetConnect());

            // TOP(1) without ORDER BY takes whichever row the server returns first, and Rows[0]
            // throws if the table is empty.
            return _connectData.GetDataTable(cmd).Rows[0];
        }

        internal bool EditSchoolInformation(string name, string address, string email,
            string phone, string fax, string website)
        {
            try
            {
                SqlConnection connect = _connectData.GetConnect();

                // The UPDATE has no WHERE clause, so every row of SchoolInformation receives these
                // values; this matches GetSchoolInformation, which reads just one row.
                string sql = "Update SchoolInformation " +
                " set " +
                " Name = @name, " +
                " Address = @address," +
                " Phone = @phone, " +
                " Fax = @fax, " +
                " Email = @email, " +
                " Website= @website";


                SqlCommand cmd = new SqlCommand(sql, connect);

                cmd.Parameters.AddWithValue("@name", name);
                cmd.Parameters.AddWithValue("@address", address);
                cmd.Parameters.AddWithValue("@phone", phone);
                cmd.Parameters.AddWithValue("@fax", fax);
                cmd.Parameters.AddWithValue("@email", email);
                cmd.Parameters.AddWithValue("@website", website);

                connect.Open();
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                connect.Close();
            }


            catch (Exception e)
            {
                // The error is written to the debug output rather than the console, and the caller
                // receives only false.
                System.Diagnostics.Debug.Write(e.Message);
                return false;
            }
            return true;
        }

        internal DataRow GetClassNameByTeacherID(string teacherID)
        {
            //create query
            string sql = "select ClassName from TeacherDetailsView where MemberID = @teacherID";


            SqlCommand cmd = new SqlCommand(sql, _connectData.GetConnect());

            cmd.Parameters.AddWithValue("@teacherID", teacherID);

            // Only the ClassName column is selected from the first matching TeacherDetailsView
            // row, and the method throws if the teacher has no row there.
            return _connectData.GetDataTable(cmd).Rows[0];
        }
    }
}
