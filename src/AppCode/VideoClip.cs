/*
 * Reads and writes video posts, which are kept as a Product row plus a Video row and read back
 * through the VideoView view. VideoCreateBySP hands every field to the sp_VideoInsert stored
 * procedure. VideoUpdate changes the product text and then the video link in two statements on one
 * connection. The Get methods return lists with the highest ProductID first, and posts of any
 * status are shown only to the "admin" role. CutVideoURL extracts the identifier from a watch
 * link.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace ralvenia.AppCode
{
    public class VideoClip
    {
        public ConnectGetData _connectData = null;

        //Hàm khởi tạo lớp VideoClip
        public VideoClip()
        {
            _connectData = new ConnectGetData();
        }

        // Thêm mới video bằng SP
        public bool VideoCreateBySP(string ProductTypeID, string MemberID, string Title, string Introduce, string ProductStatusID, string ViewNumber, string PostUser, string videoURL)
        {
            SqlConnection conn = _connectData.GetConnect();
            conn.Open();
            try
            {
                SqlCommand cmd = new SqlCommand("sp_VideoInsert", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@ProductTypeID", SqlDbType.NVarChar).Value = ProductTypeID;
                cmd.Parameters.Add("@MemberID", SqlDbType.NVarChar).Value = MemberID;
                cmd.Parameters.Add("@Title", SqlDbType.NVarChar).Value = Title;
                cmd.Parameters.Add("@Introduce", SqlDbType.NVarChar).Value = Introduce;
                cmd.Parameters.Add("@ProductStatusID", SqlDbType.NVarChar).Value = ProductStatusID;
                cmd.Parameters.Add("@ViewNumber", SqlDbType.NVarChar).Value = ViewNumber;
                cmd.Parameters.Add("@PostUser", SqlDbType.NVarChar).Value = PostUser;
                cmd.Parameters.Add("@VideoURL", SqlDbType.NVarChar).Value = videoURL;
                cmd.ExecuteNonQuery();
                conn.Dispose();
                conn.Close();
            }
            catch (SqlException ex)
            {
                System.Console.WriteLine("SQL Error" + ex.Message);
                conn.Close();
                return false;
            }
            return true;
        }

        //Lấy ra toàn bộ video
        public DataTable GetVideo(string role, string amount)
        {
            string strSQLGetAllVideo="";
            int intAmount;
            // A non-numeric amount leaves intAmount at 0.
            int.TryParse(amount, out intAmount);
            // Only the exact string "admin" sees posts of every status, and role must not be null
            // here. Any other role gets only rows with ProductStatusID 0, and amount is ignored.
            // Example: role "admin" with amount "5" gives the five rows with the highest
            // ProductID, and amount "0" gives all rows.
            if (role.Equals("admin"))
            {
                // The test is on the raw string, so "00" or "abc" takes the top branch with
                // intAmount 0 and returns no rows.
                if (amount == "0") // Lấy ra toàn bộ video
                {
                    strSQLGetAllVideo = "select  * from VideoView ORDER BY ProductID DESC";
                }
                else // lấy ra một số lượng quy định
                {
                    strSQLGetAllVideo = "select top(@Amount) * from VideoView ORDER BY ProductID DESC";
                }
            }
            else
            {
                strSQLGetAllVideo = "select  * from VideoView where ProductStatusID = 0 ORDER BY ProductID DESC";
            }

            SqlCommand cmd = new SqlCommand(strSQLGetAllVideo, _connectData.GetConnect());
            // @Amount is attached on every branch; queries that do not reference it ignore it.
            cmd.Parameters.AddWithValue("@Amount", intAmount);
            return _connectData.GetDataTable(cmd);
        }

        //Lấy ra một số video 
        public DataTable GetSomeVideo(string number)
        {
            int intNumber;
            // A non-numeric number becomes 0, which gives an empty table.
            int.TryParse(number, out intNumber);
            string strSQLGetSomeVideo = "select top(@Number)  * from VideoView where ProductStatusID = 0 ORDER BY ProductID DESC";
            SqlCommand cmd = new SqlCommand(strSQLGetSomeVideo, _connectData.GetConnect());
            cmd.Parameters.AddWithValue("@Number", intNumber);
            return _connectData.GetDataTable(cmd);
        }

        /// <summary>
        /// Returns the text after "watch?v=" (start is the marker index plus its 8 characters),
        /// stopping before the first '&amp;' if there is one. Example: "watch?v=abc123&amp;t=10"
        /// gives "abc123". That '&amp;' must come after the marker, or the computed length is
        /// negative and Substring throws. If the marker is absent, IndexOf gives -1 and the text is
        /// taken from index 7.
        /// </summary>
        public string CutVideoURL(string str)
        {
            if (str.IndexOf("&") == -1)
            {
                return str.Substring(str.IndexOf("watch?v=") + 8);
            }
            else
            {
                return str.Substring(str.IndexOf("watch?v=") + 8, str.IndexOf("&") - (str.IndexOf("watch?v=") + 8));
            }
        }

        //Cập nhật video 
        public bool VideoUpdate(string productID, string title, string introduce, string editUser, string videoURL)
        {
            SqlConnection conn = _connectData.GetConnect();
            conn.Open();
            try
            {
                // EditDate is set to the column default rather than a value from the code.
                string strSQLUpdateProduct = "update Product set Title = @Title, Introduce = @Introduce, [EditDate] = default, [EditUser] = @edituser where ProductID = @ProductID";
                SqlCommand cmdUpdateProduct = new SqlCommand(strSQLUpdateProduct, conn);
                cmdUpdateProduct.Parameters.AddWithValue("@ProductID", productID);
                cmdUpdateProduct.Parameters.AddWithValue("@Title", title);
                cmdUpdateProduct.Parameters.AddWithValue("@Introduce", introduce);
                cmdUpdateProduct.Parameters.AddWithValue("@edituser", editUser);
                cmdUpdateProduct.ExecuteNonQuery();
                cmdUpdateProduct.Dispose();

                // The Video row shares its key with the Product row, so productID is used as
                // VideoID.
                string strSQLUpdateVideo = "update Video set VideoURL = @VideoURL where VideoID = @VideoID";
                SqlCommand cmdUpdateVideo = new SqlCommand(strSQLUpdateVideo, conn);
                cmdUpdateVideo.Parameters.AddWithValue("@VideoURL", videoURL);
                cmdUpdateVideo.Parameters.AddWithValue("@VideoID", productID);
                cmdUpdateVideo.ExecuteNonQuery();
                cmdUpdateVideo.Dispose();

                conn.Close();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                conn.Close();
                return false;
            }
            return true;
        }

        // lấy thông tin một video theo productID;

        public DataTable GetVideoByID(string productID)
        {
            SqlConnection con = _connectData.GetConnect();
            // Rows of any other status are filtered out, so a hidden or unknown ID gives an empty
            // table.
            string sql1 = "select * from VideoView where ProductID = @ProductID and ProductStatusID=0";
            SqlCommand cmd1 = new SqlCommand(sql1, con);
            cmd1.Parameters.AddWithValue("@ProductID", productID);
            DataTable dt1 = _connectData.GetDataTable(cmd1);
            return dt1;
        }
    }
}
