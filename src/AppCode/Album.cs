/*
 * Reads and writes album records: inserts go through the sp_AlbumInsert stored procedure, and
 * edits and lookups run SQL against the Album and Product tables and the AlbumView view.
 * CreateAlbumFolder builds the disk folders that album images are saved into, named from an album
 * ID such as the one AlbumCreateBySP returns. Database methods either open a connection from
 * ConnectGetData.GetConnect themselves or pass SQL or a built SqlCommand to ConnectGetData's
 * GetDataTable or GetDataSet. Public reads show only rows whose ProductStatusID is 0. GetAlbum for
 * the "admin" role and GetAlbumByIDAdmin drop that filter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;

namespace ralvenia.AppCode
{
    public class Album
    {
        /// <summary>
        /// Shared helper that supplies connections and runs the queries for this class's reads.
        /// </summary>
        public ConnectGetData _connectData;
        public Album()
        {
            _connectData = new ConnectGetData();
        }


        #region "NEW Insert"

        /// <summary>
        /// Inserts an album through sp_AlbumInsert and returns the integer the procedure RETURNs.
        /// If a SqlException is thrown, it is written to the console and the starting value -99 is
        /// returned, so callers must treat -99 as failure rather than as an ID.
        /// </summary>
        public int AlbumCreateBySP(string ProductTypeID, string MemberID, string Title, string Introduce, string ProductStatusID,
                                    string ViewNumber, string PostUser, string AlbumPhoto)
        {
            int maxProductID = -99;

            SqlConnection conn = _connectData.GetConnect();
            conn.Open();
            try
            {
                SqlCommand _cmd = new SqlCommand("sp_AlbumInsert", conn);
                _cmd.CommandType = System.Data.CommandType.StoredProcedure;

                _cmd.Parameters.Add("@ProductTypeID", SqlDbType.NVarChar).Value = ProductTypeID;
                _cmd.Parameters.Add("@MemberID", SqlDbType.NVarChar).Value = MemberID;
                _cmd.Parameters.Add("@Title", SqlDbType.NVarChar).Value = Title;
                _cmd.Parameters.Add("@Introduce", SqlDbType.NVarChar).Value = Introduce;
                _cmd.Parameters.Add("@ProductStatusID", SqlDbType.NVarChar).Value = ProductStatusID;
                _cmd.Parameters.Add("@ViewNumber", SqlDbType.NVarChar).Value = ViewNumber;
                _cmd.Parameters.Add("@PostUser", SqlDbType.NVarChar).Value = PostUser;
                _cmd.Parameters.Add("@AlbumPhoto", SqlDbType.NVarChar).Value = AlbumPhoto;

                // ReturnValue direction captures the procedure's RETURN value, not a result set.
                // The name productid is only used to read it back after execution, so the two
                // strings must match.
                SqlParameter param = new SqlParameter("productid", SqlDbType.Int, 4);
                param.Direction = ParameterDirection.ReturnValue;
                _cmd.Parameters.Add(param);

                _cmd.ExecuteNonQuery();

                maxProductID = int.Parse(_cmd.Parameters["productid"].Value.ToString());                

                _cmd.Dispose();
                conn.Dispose();
                conn.Close();

            }
            catch (SqlException ex)
            {
                Console.WriteLine("SQL Error" + ex.Message);
                conn.Close();
            }

            return  maxProductID;
        }

        /// <summary>
        /// Creates locationpath/album-{productID}, then photo inside it, then photo/thumbnail; for
        /// productID 12 the deepest folder is album-12/photo/thumbnail. Directory.CreateDirectory
        /// does nothing for a folder that already exists, so repeating the call for one album does
        /// not fail.
        /// </summary>
        public void CreateAlbumFolder(string productID, String locationpath)
        { 
            //Create folder PostID
            //Creadte folder Photo
            //Create thumbnail
            string folName = @"album-"+ productID;
             //get full path 
            string path = Path.Combine(locationpath, folName);

            //create folderis 
            Directory.CreateDirectory(path); 

            //full path 
            string photoPath = Path.Combine(path, "photo");
            //create folderis 
            Directory.CreateDirectory(photoPath);
            string thumbnailPath = Path.Combine(photoPath, "thumbnail");

            //create folderis 
            Directory.CreateDirectory(thumbnailPath);


        }
        #endregion

        /// <summary>
        /// Sets AlbumPhoto on the Album row whose AlbumID matches. Errors are written to the
        /// console and not rethrown, and the method returns nothing either way.
        /// </summary>
        public void UpdateAlbumThumbnail(string photo, string productID)
        {
            SqlConnection conn = _connectData.GetConnect();

            conn.Open();

            try
            {
                string sql1 = "update Album set AlbumPhoto = @Photo" +
                              " where AlbumID = @ProductID";

                SqlCommand cmd1 = new SqlCommand(sql1, conn);
                cmd1.Parameters.AddWithValue("@ProductID", productID);
                cmd1.Parameters.AddWithValue("@Photo", photo);
                cmd1.ExecuteNonQuery();
                cmd1.Dispose();
                conn.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                conn.Close();
            }
        }

        /// <summary>
        /// Updates title and introduction on the Product row with this ProductID, resets EditDate
        /// to its column default and records editUser. Returns true on success and false after any
        /// exception.
        /// </summary>
        public bool AlbumUpdate(string productID, string title, string introduce, string editUser)
        {
            SqlConnection conn = _connectData.GetConnect();

            conn.Open();

            try
            {
                string sql1 = "update Product set Title = @Title, Introduce = @Introduce, " +
                    " [EditDate] = default, [EditUser] = @edituser" +
                              " where ProductID = @ProductID";

                SqlCommand cmd1 = new SqlCommand(sql1, conn);
                cmd1.Parameters.AddWithValue("@ProductID", productID);
                cmd1.Parameters.AddWithValue("@Title", title);
                cmd1.Parameters.AddWithValue("@Introduce", introduce);
                cmd1.Parameters.AddWithValue("@edituser", editUser);


                cmd1.ExecuteNonQuery();
                cmd1.Dispose();
                conn.Close();

            }
            catch (Exception ex)
            {
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                return false;
            }

            return true;
        }

        /// <summary>
        /// An "admin" role with amount "0" gets every album, while any other amount is parsed as
        /// the TOP count: "5" gives top(5), and non-numeric text parses to 0, giving top(0) and no
        /// rows. Only the parsed integer is spliced into the SQL. Other roles always get the albums
        /// with ProductStatusID 0, and amount is ignored. Rows come newest first by ProductID.
        /// </summary>
        public DataTable GetAlbum(string role, string amount)
        {
            string sql = "";

            if (role.Equals("admin"))
            {
                if (amount == "0")//Lay het
                {
                    sql = "select  * from AlbumView ORDER BY ProductID DESC";
                }
                else //So luong gioi han
                {
                    int top;
                    int.TryParse(amount, out top);
                    sql = "select top(" + top + ") * from AlbumView ORDER BY ProductID DESC";
                }

            }
            else
            {
                sql = "select  * from AlbumView where ProductStatusID = 0 ORDER BY ProductID DESC";
            }

            return _connectData.GetDataTable(sql);
        }

        /// <summary>
        /// Returns the view row for one ProductID only while its ProductStatusID is 0, so a hidden
        /// album yields an empty table.
        /// </summary>
        public DataTable GetAlbumByID(string productID)
        {
            SqlConnection conn = _connectData.GetConnect();
            string sql = "select * from AlbumView where ProductID = @ProductID and ProductStatusID=0";
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@ProductID", productID);
            DataTable _dt = _connectData.GetDataTable(cmd);
            return _dt;
        }

        //Get database for Admin
        public DataTable GetAlbumByIDAdmin(string productID)
        {
            // Same lookup as GetAlbumByID without the status filter, so hidden albums are returned
            // too.
            SqlConnection conn = _connectData.GetConnect();
            string sql = "select * from AlbumView where ProductID = @ProductID";
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@ProductID", productID);
            DataTable _dt = _connectData.GetDataTable(cmd);
            return _dt;
        }


        /// <summary>
        /// One batch with two statements, so the DataSet's first table holds the album's view row
        /// and the second its Image rows matched on AlbumID. The ID is parsed to long before it is
        /// spliced in, and non-numeric input becomes 0. For a hidden album the first table is empty
        /// while the second may still hold images.
        /// </summary>
        public DataSet GetAlbumInformationImageByID(String productID)
        {
           long id;
           long.TryParse(productID, out id);
           string strSql = "select * from AlbumView where ProductID = " + id + " and ProductStatusID=0; " +
                        "select * from Image where AlbumID = " + id;


           DataSet _dtt = _connectData.GetDataSet(strSql);

           return _dtt;
        }

        /// <summary>
        /// Converts a 1-based page number to an inclusive row range: pageIndex 3 with step 10 gives
        /// rows 21 to 30. ROW_NUMBER over ProductID descending numbers the visible albums so that
        /// BETWEEN picks that page. TotalNumberOfAlbum counts the same filtered set for the page
        /// count.
        /// </summary>
        public DataTable GetAlbumPaged(int pageIndex, int step)
        {
            int startRowIndex = (pageIndex - 1) * step + 1;
            int endRowIndex = startRowIndex + step - 1;

            string sql = @"SELECT * 
                         FROM (SELECT  ROW_NUMBER() OVER(ORDER BY ProductID DESC) AS number, *
                               FROM AlbumView where ProductStatusID = 0 ) AS TempTable
                         WHERE number BETWEEN @startRowIndex AND @endRowIndex";

            SqlConnection conn = _connectData.GetConnect();
            //we need SqlParameter to pass value to sql query
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@startRowIndex", startRowIndex);
            cmd.Parameters.AddWithValue("@endRowIndex", endRowIndex);
            //get the data into the datatable
            DataTable _dtt = _connectData.GetDataTable(cmd);
            return _dtt;
        }

        /// <summary>
        /// Để nguyên dạng cho dễ đếm
        /// </summary>
        /// <returns></returns>
        public int? TotalNumberOfAlbum()
        {
            // COUNT(*) yields an int, which the (int?) unboxing below needs. A null or DBNull
            // result is returned as null.
            SqlConnection conn = _connectData.GetConnect();

            conn.Open();

            string sql = "SELECT COUNT(*)" + "FROM AlbumView" + " WHERE  ProductStatusID=0";
            SqlCommand cmd = new SqlCommand(sql, conn);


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
        /// Returns up to amount visible albums other than productID, newest first. Convert.ToInt16
        /// throws inside the try on text that is not a number in the Int16 range, and the method
        /// then returns null instead of a table.
        /// </summary>
        public DataTable GetSomeAlbum(string amount, string productID)
        {
            SqlConnection conn = _connectData.GetConnect();

            try
            {
                string sql = "select top(@Number) * from AlbumView where ProductStatusID=0 and ProductID !=@ProductID ORDER BY ProductID DESC";

                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@Number", Convert.ToInt16(amount));
                cmd.Parameters.AddWithValue("@ProductID", productID);

                DataTable _dtt = _connectData.GetDataTable(cmd);
                return _dtt;
            }
            catch (Exception ex)
            {   
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                return null;
            }    
        }


        
    }
}
