/*
 * Stores and reads rows of the Image table, where the product ID given by callers is written to
 * and matched against the AlbumID column. Each method builds its own SqlCommand on a connection
 * from ConnectGetData. The insert and delete open and close that connection themselves and return
 * a bool. If an exception occurs inside their try blocks, they log the stack trace to the console
 * and return false. The reads pass their command to GetDataTable.
 */
using System.Data;
using System;
using System.Data.SqlClient;

namespace ralvenia.AppCode
{
    public class ImageAlbum
    {
        public ConnectGetData _connectData;

        public ImageAlbum()
        {
            this._connectData = new ConnectGetData();
        }
        //Product
        public bool ImageInsert(string productID, string ImageName)
        {
            // The connection is opened outside the try block, so a failure to open throws to the
            // caller rather than returning false.
            SqlConnection conn = _connectData.GetConnect();
            conn.Open();

            try
            {
                string sql = "Insert into Image (AlbumID, ImageName) values(@AlbumID, @ImageName)";


                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@AlbumID", productID);
                cmd.Parameters.AddWithValue("@ImageName", ImageName);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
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


        //Store n rows table
        public DataTable GetImageByProductID(string productID)
        {
            SqlConnection conn = _connectData.GetConnect();
            try
            {
                // The newest images come first, ordered by descending ImageID. On any exception
                // the method returns null rather than an empty table, so callers must check for
                // null.
                string sql = "select * from Image where AlbumID= @ProductID ORDER BY ImageID DESC";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@ProductID", productID);

                DataTable dt = _connectData.GetDataTable(cmd);
                return dt;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                return null;
            }
        }

        //Delete Image
        public bool ImageDelete(string imageID)
        {
            SqlConnection conn = _connectData.GetConnect();
            conn.Open();

            try
            {

                // Only the database row is removed here; no image files are touched.
                string sql = "delete from Image  where ImageID = @ImageID";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@ImageID", imageID);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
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


        //Home page
        public DataTable GetSomeImage(string amount)
        {
            // An image qualifies only when its AlbumID matches a Product row with ProductStatusID
            // 0. Results are ordered newest ImageID first and capped at the requested amount.
            string sql = "select top(@Amount) AlbumID,ImageName from Image,Product where Product.ProductStatusID =0 and Product.ProductID = [Image].AlbumID ORDER BY ImageID DESC";
            SqlCommand cmd = new SqlCommand(sql, _connectData.GetConnect());
            // The parameter is typed Int while the value is a string, so the string has to hold a
            // whole number for the command to run.
            cmd.Parameters.Add("@Amount", SqlDbType.Int).Value = amount;
            return _connectData.GetDataTable(cmd);
        }
    }

}
