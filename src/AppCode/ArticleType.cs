/*
 * Reads and edits the ArticleType table through a ConnectGetData instance that each object creates
 * for itself. Read methods pass SQL text or a parameterized SqlCommand to GetDataTable and return
 * a DataTable or a single DataRow. Write methods take a connection from GetConnect, open it, run
 * one parameterized statement, close it and report success as a bool. When an exception occurs
 * inside their try blocks, the writers and checkArticleSuperior print the stack trace to the
 * console and return false instead of throwing. Callers therefore learn of those failures only
 * from the returned flag.
 */
using System.Data;
using System;
using System.Data.SqlClient;

namespace ralvenia.AppCode
{
	/// <summary>
	/// Summary description for ArticleType
	/// </summary>
	public class ArticleType
	{
        private ConnectGetData _connectData = new ConnectGetData();
        /// <summary>
        /// This is kept as a field because GetAllArticleType reuses it. It leaves out only the row
        /// whose ArticleTypeID is 11, while GetAllArticleTypeWithMenu returns every row with no
        /// filter.
        /// </summary>
        private string _getAllArticleTypeSql = "select * from ArticleType where ArticleTypeID!=11";

		public ArticleType()
		{
			
		}

	  

        //Back end: Admin
        public DataTable GetAllArticleType()
        {
            return _connectData.GetDataTable(_getAllArticleTypeSql);
        }
       
        public DataTable GetAllArticleTypeWithMenu()
        {
            return _connectData.GetDataTable("select * from ArticleType");
        }
        public DataTable GetAllSubArticleType()
        {
            // Only IDs strictly above 5 are returned, so IDs 1 through 5 are left out.
            return _connectData.GetDataTable("select * from ArticleType where ArticleTypeID > 5");
        }
        public DataRow GetOneArticleTypeByID(string articleTypeByID)
        {
            // The ID is sent as a parameter instead of being joined into the SQL text.
            SqlCommand cmd = new SqlCommand("select * from ArticleType where ArticleTypeID=@ArticleTypeID", _connectData.GetConnect());
            cmd.Parameters.AddWithValue("@ArticleTypeID", articleTypeByID);
            // Rows[0] takes the first match. When no row has the ID, the indexer throws rather
            // than returning null.
            return _connectData.GetDataTable(cmd).Rows[0];
        }

        /// <summary>
        /// Returns true only when one row has both the given ID and the given Superior value. For
        /// example, ID "7" with Superior "2" is true only if row 7 stores Superior 2. It returns
        /// false when nothing matches or the query throws.
        /// </summary>
        public bool checkArticleSuperior(string articleTypeID, string superior)
        {
            bool flag = false;
            try
            {
                string sql = "select * from ArticleType where ArticleTypeID = @ArticleTypeID and Superior =@Superior ";
                SqlCommand cmd = new SqlCommand(sql, _connectData.GetConnect());
                cmd.Parameters.AddWithValue("@ArticleTypeID", articleTypeID);
                cmd.Parameters.AddWithValue("@Superior", superior);
                DataTable dt = _connectData.GetDataTable(cmd);
                // Any row count above zero sets the flag; the row contents are never read.
                if (dt.Rows.Count > 0) { flag = true; }
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Error error error: " + ex.StackTrace);
                return flag;
            }
            return flag;

        }

        /// <summary>
        /// New rows always get Visible set to the string "true". ArticleTypeID is not supplied in
        /// the insert. The method returns true once the insert runs without an exception.
        /// </summary>
        public bool ArticleTypeCreate(string articleTypeName, string superior)
        {
            SqlConnection conn = _connectData.GetConnect();
            // The connection is opened before the try block, so a failure to open reaches the
            // caller instead of returning false.
            conn.Open();

            try
            {
                string sql = "Insert into ArticleType (ArticleTypeName, Visible, Superior) values(@ArticleTypeName, @Visible, @Superior)";

                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@ArticleTypeName", articleTypeName);
                cmd.Parameters.AddWithValue("@Visible", "true");
                cmd.Parameters.AddWithValue("@Superior", superior);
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

        /// <summary>
        /// An empty newArticleTypeName keeps the current name and changes only Superior. Any other
        /// value, including whitespace or null, takes the second branch and is written as the name
        /// together with Superior.
        /// </summary>
        public bool ArticleTypeUpdate(string articleTypeID, string superior, string newArticleTypeName)
        {
            SqlConnection conn = _connectData.GetConnect();
            conn.Open();
            string sql = "";
            try
            {
                SqlCommand cmd;
                if (newArticleTypeName == "")
                {
                    sql = "update ArticleType set Superior = @Superior where ArticleTypeID=@ArticleTypeID";
                    cmd = new SqlCommand(sql, conn);
                    cmd.Parameters.AddWithValue("@ArticleTypeID", articleTypeID);
                    cmd.Parameters.AddWithValue("@Superior", superior);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();

                }
                else
                {
                    sql = "update ArticleType set Superior = @Superior, ArticleTypeName = @ArticleTypeName where ArticleTypeID=@ArticleTypeID";
                    cmd = new SqlCommand(sql, conn);
                    cmd.Parameters.AddWithValue("@ArticleTypeID", articleTypeID);
                    cmd.Parameters.AddWithValue("@Superior", superior);
                    cmd.Parameters.AddWithValue("@ArticleTypeName", newArticleTypeName);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }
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

        /// <summary>
        /// Returns true even when no row had the ID, because the count returned by ExecuteNonQuery
        /// is not checked.
        /// </summary>
        public bool ArticleTypeDelete(string articleTypeID)
        {
            SqlConnection conn = _connectData.GetConnect();
            conn.Open();

            try
            {
                string sql = "delete from ArticleType  where ArticleTypeID = @ArticleTypeID";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@ArticleTypeID", articleTypeID);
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

     
	}
}
