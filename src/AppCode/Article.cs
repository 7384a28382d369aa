/*
 * Reads and writes article records in SQL Server through ADO.NET. Each method asks the shared
 * ConnectGetData helper for a connection and builds a parameterised SqlCommand against the Product
 * and Article tables, the ArticleListView and ArticleProductView views, or ArticleType. It then
 * either executes the command itself or passes it to ConnectGetData.GetDataTable, which returns a
 * DataTable. Two of the updates report success as a bool, the counter returns a nullable int, and
 * most readers order rows by ProductID descending, so the newest come first. GetAllArticle and
 * GetArticleByType treat the string "0" as "no limit" or "any type".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace ralvenia.AppCode
{
    public class Article
    {
        /// <summary>
        /// Created once per Article instance; every method below takes its connection or its
        /// DataTable from it.
        /// </summary>
        public ConnectGetData _connectData;
        public Article()
        {
            _connectData = new ConnectGetData();
        }
        /// <summary>
        /// Inserts an article through the sp_ArticleInsert stored procedure. Every argument, IDs
        /// and view count included, is sent as NVarChar, so conversion to other column types
        /// happens on the server. The method returns true once ExecuteNonQuery completes. Only a
        /// SqlException becomes false; other exceptions reach the caller.
        /// </summary>
        public bool ArticleCreateBySP(string ProductTypeID, string MemberID, string Title,string Introduce, string ProductStatusID , string ViewNumber,string PostUser, string ArticleTypeID , string Description, string Content,string Photo)
        {
            SqlConnection conn = this._connectData.GetConnect();
            
            try
            {
                SqlCommand cmd = new SqlCommand("sp_ArticleInsert", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@ProductTypeID", SqlDbType.NVarChar).Value = ProductTypeID;
                cmd.Parameters.Add("@MemberID", SqlDbType.NVarChar).Value = MemberID;
                cmd.Parameters.Add("@Title", SqlDbType.NVarChar).Value = Title;
                cmd.Parameters.Add("@Introduce", SqlDbType.NVarChar).Value = Introduce;
                cmd.Parameters.Add("@ProductStatusID", SqlDbType.NVarChar).Value = ProductStatusID;
                cmd.Parameters.Add("@ViewNumber", SqlDbType.NVarChar).Value = ViewNumber;
                cmd.Parameters.Add("@PostUser", SqlDbType.NVarChar).Value = PostUser;
                cmd.Parameters.Add("@ArticleTypeID", SqlDbType.NVarChar).Value = ArticleTypeID;
                cmd.Parameters.Add("@Description", SqlDbType.NVarChar).Value = Description;
                cmd.Parameters.Add("@Content", SqlDbType.NVarChar).Value = Content;
                cmd.Parameters.Add("@Photo", SqlDbType.NVarChar).Value = Photo;
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Dispose();
                conn.Close();
            }
            catch (SqlException SQLexception)
            {
                Console.WriteLine("SQL Error" + SQLexception.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Edits an article whose fields are split across two tables: title and introduction in
        /// Product, type and content in Article. The same productID keys both rows (ProductID in
        /// Product, ArticleID in Article). Any exception is logged and gives false.
        /// </summary>
        public bool ArticleUpdate(string productID, string articleTypeID, string title, string introduce, string content)
        {
            SqlConnection conn = this._connectData.GetConnect();
            conn.Open();
            try
            {
                // [EditDate] = default stores the column's declared default, so the caller never
                // supplies an edit date.
                string SQLcmd = "update Product set Title = @Title, Introduce = @Introduce, [EditDate] = default where ProductID = @ProductID";
                SqlCommand cmd = new SqlCommand(SQLcmd, conn);
                cmd.Parameters.AddWithValue("@ProductID", productID);
                cmd.Parameters.AddWithValue("@Title", title);
                cmd.Parameters.AddWithValue("@Introduce", introduce);
                cmd.ExecuteNonQuery();
                cmd.Dispose();

                // This runs on the same connection with no enclosing transaction. If this
                // statement throws, the Product change above stays applied and the method still
                // returns false.
                string SQLcmd2 = "update Article set ArticleTypeID = @ArticleTypeID, Content = @Content where ArticleID = @ArticleID";
                SqlCommand cmd2 = new SqlCommand(SQLcmd2, conn);
                cmd2.Parameters.AddWithValue("@ArticleTypeID", articleTypeID);
                cmd2.Parameters.AddWithValue("@Content", content);
                cmd2.Parameters.AddWithValue("@ArticleID", productID);
                cmd2.ExecuteNonQuery();
                cmd2.Dispose();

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
        /// Replaces only the Photo column of one Article row. Exceptions are logged and not
        /// rethrown, and the method returns nothing, so a caller cannot tell whether the update
        /// happened.
        /// </summary>
        public void ArticlePhotoUpdate(string productID, string photo)
        {
            SqlConnection conn = this._connectData.GetConnect();
            conn.Open();
            try
            {
                string SQLcmd = "update Article set Photo = @Photo where ArticleID = @ProductID";
                SqlCommand cmd = new SqlCommand(SQLcmd, conn);
                cmd.Parameters.AddWithValue("@ProductID", productID);
                cmd.Parameters.AddWithValue("@Photo", photo);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                conn.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                
            }
        }

        /// <summary>
        /// amount is a count held as a string. "0" returns every row. Any other value becomes
        /// TOP(n) after SQL Server casts it to int, so "5" yields the five highest ProductIDs. A
        /// value that does not cast to int fails on the server.
        /// </summary>
        public DataTable GetAllArticle(string amount)
        {
            string SQLcmd = "";
            if (amount == "0")
            {
                 SQLcmd = "select * from ArticleListView ORDER BY ProductID DESC";
            }
            else
            {
                 SQLcmd = "select top(CAST(@Amount AS int)) * from ArticleListView ORDER BY ProductID DESC";
            }
            SqlCommand cmd = new SqlCommand(SQLcmd, _connectData.GetConnect());
            cmd.Parameters.AddWithValue("@Amount", amount);
            DataTable myTable = _connectData.GetDataTable(cmd);
            return myTable;
        }

        /// <summary>
        /// The same listing limited to rows whose ProductStatusName is 'Enable'. It takes no input,
        /// so it is sent as plain SQL text.
        /// </summary>
        public DataTable GetAllArticleToUser()
        {
            string SQLcmd ="select * from ArticleListView where ProductStatusName='Enable' ORDER BY ProductID DESC";
            DataTable myTable = _connectData.GetDataTable(SQLcmd);
            return myTable;
        }
        /// <summary>
        /// Takes the top amount enabled articles, leaving out the two ArticleTypeIDs named in the
        /// WHERE clause. Unlike GetAllArticle, "0" gets no special case here; it yields TOP(0),
        /// which is an empty table.
        /// </summary>
        public DataTable GetSomeArticle(string amount)
        {
            string SQLcmd = "select top(CAST(@Amount AS int)) * from ArticleListView where ProductStatusName='Enable' and ArticleTypeID != 1 and ArticleTypeID != 11 ORDER BY ProductID DESC";
            SqlCommand cmd = new SqlCommand(SQLcmd, _connectData.GetConnect());
            cmd.Parameters.AddWithValue("@Amount", amount);
            return _connectData.GetDataTable(cmd);
        }

        /// <summary>
        /// "0" switches a filter off: articleTypeID "0" matches every type and amount "0" removes
        /// the row limit. For example, ("7", "3") selects the three newest articles of type 7,
        /// while ("0", "0") returns the whole view.
        /// </summary>
        public DataTable GetArticleByType(string articleTypeID, string amount)
        {
            string SQLcmd;
            if (articleTypeID == "0")
            {
                if (amount == "0")
                {
                    return _connectData.GetDataTable("select * from ArticleListView ORDER BY ProductID DESC");
                }
                else
                {
                    SQLcmd = "select top(CAST(@Amount AS int)) * from ArticleListView ORDER BY ProductID DESC";
                }
            }
            else
            {
                if (amount == "0")
                {
                    SQLcmd = "select * from ArticleListView where ArticleTypeID = @ArticleTypeID ORDER BY ProductID DESC";
                }
                else
                {
                    SQLcmd = "select top(CAST(@Amount AS int)) * from ArticleListView where ArticleTypeID = @ArticleTypeID ORDER BY ProductID DESC";
                }
            }
            // Both parameters are added whichever branch was taken; a query that does not
            // reference one simply leaves it unused.
            SqlCommand cmd = new SqlCommand(SQLcmd, _connectData.GetConnect());
            cmd.Parameters.AddWithValue("@Amount", amount);
            cmd.Parameters.AddWithValue("@ArticleTypeID", articleTypeID);
            return _connectData.GetDataTable(cmd);
        }

        /// <summary>
        /// Loads one article for public display. The ProductStatusID=0 filter makes any other
        /// status return an empty table, and reading Rows[0] on that table then throws.
        /// </summary>
        public DataTable GetArticleByID(string productID)
        {
            SqlConnection conn = this._connectData.GetConnect();
            string SQLcmd = "select * from ArticleProductView where ProductID = @ProductID and ProductStatusID=0 ";
            SqlCommand cmd = new SqlCommand(SQLcmd,conn);
            cmd.Parameters.AddWithValue("@ProductID",productID);
            DataTable myTable = _connectData.GetDataTable(cmd);
            return myTable;
        }

        /// <summary>
        /// Uses the same view and key as GetArticleByID but has no status filter, so articles in
        /// every status are returned.
        /// </summary>
        public DataTable GetArticleByIDAdmin(string productID)
        {
            SqlConnection conn = this._connectData.GetConnect();
            string SQLcmd = "select * from ArticleProductView where ProductID = @ProductID";
            SqlCommand cmd = new SqlCommand(SQLcmd, conn);
            cmd.Parameters.AddWithValue("@ProductID", productID);
            DataTable myTable = _connectData.GetDataTable(cmd);
            return myTable;
        }

        /// <summary>
        /// Pages enabled articles of one type, numbered by ROW_NUMBER over descending ProductID.
        /// pageIndex is 1-based: pageIndex 3 with step 10 selects rows 21 to 30. pageIndex 0 gives
        /// rows -9 to 0, which matches nothing.
        /// </summary>
        public DataTable GetArticlePaged(int pageIndex, int step,string articleTypeID)
        {
            int startRowIndex = (pageIndex - 1) * (step) + 1;
            int endRowIndex = startRowIndex + step - 1;
            string SQLcmd = "SELECT * FROM (SELECT  ROW_NUMBER() OVER(ORDER BY ProductID DESC) AS number, * FROM ArticleListView where ArticleTypeID = @ArticleTypeID and ProductStatusName = 'enable' ) AS TempTable WHERE number BETWEEN @startRowIndex AND @endRowIndex";
            SqlConnection conn = _connectData.GetConnect();
            SqlCommand cmd = new SqlCommand(SQLcmd, conn);
            cmd.Parameters.AddWithValue("@ArticleTypeID", articleTypeID);
            cmd.Parameters.AddWithValue("@startRowIndex", startRowIndex);
            cmd.Parameters.AddWithValue("@endRowIndex", endRowIndex);
            DataTable myTable = _connectData.GetDataTable(cmd);
          
            return myTable;
        }

        /// <summary>
        /// Counts with the same type and status filter as GetArticlePaged, so the page count agrees
        /// with the pages served. COUNT(*) comes back as an int, which the cast relies on.
        /// </summary>
        public int? TotalArticleOfOneType(string articleTypeID)
        {
            SqlConnection conn = this._connectData.GetConnect();            
            conn.Open();
            string SQLcmd = "SELECT COUNT(*)FROM ArticleListView WHERE ArticleTypeID = @ArticleTypeID and ProductStatusName = 'enable'";
            SqlCommand cmd = new SqlCommand(SQLcmd,conn);
            cmd.Parameters.AddWithValue("@ArticleTypeID", articleTypeID);
            object result = cmd.ExecuteScalar();
            conn.Close();
            if (result == null ||
              result.GetType() == typeof(DBNull))
            {
                return null;
            }
            else
            {
                return (int)result;
            }
        }

        /// <summary>
        /// Returns only ProductID, Title and PostDate of the newest enabled articles of one type.
        /// Convert.ToInt16 throws on non-numeric text or values above 32767; that, like any query
        /// error, is caught and gives null.
        /// </summary>
        public DataTable GetSomeTopArticleByType(string amount,string  articleTypeID)
        {
            SqlConnection conn = this._connectData.GetConnect();
            try
            {
                string SQLcmd = "select top(@Amount) ProductID,Title,PostDate from ArticleListView where ProductStatusName='Enable' and ArticleTypeID=@ArticleTypeID ORDER BY ProductID DESC";
                SqlCommand cmd = new SqlCommand(SQLcmd, conn);
                cmd.Parameters.AddWithValue("@Amount", Convert.ToInt16(amount));
                cmd.Parameters.AddWithValue("@ArticleTypeID", articleTypeID);
                DataTable myTable = this._connectData.GetDataTable(cmd);
                return myTable;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Returns the ArticleType rows whose Superior column equals articleTypeID, or null on
        /// error.
        /// </summary>
        internal DataTable GetArticleSubType(string articleTypeID)
        {
            try
            {
                SqlConnection conn = this._connectData.GetConnect();
                string SQLcmd = "select  * from ArticleType where Superior = @articleTypeID";
                SqlCommand cmd = new SqlCommand(SQLcmd, conn);
                cmd.Parameters.AddWithValue("@articleTypeID", articleTypeID);
                return this._connectData.GetDataTable(cmd);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Like GetSomeTopArticleByType but adds Content and filters on ProductStatusID=0, as
        /// GetArticleByID does. A bad amount or a query error gives null.
        /// </summary>
        public DataTable GetSomeTopArticleContentByType(string amount, string articleTypeID)
        {
            SqlConnection conn = this._connectData.GetConnect();
            try
            {
                string SQLcmd = "select top(@Amount) ProductID,Title,PostDate,Content from ArticleProductView where ProductStatusID=0 and ArticleTypeID=@ArticleTypeID ORDER BY ProductID DESC";
                SqlCommand cmd = new SqlCommand(SQLcmd, conn);
                cmd.Parameters.AddWithValue("@Amount", Convert.ToInt16(amount));
                cmd.Parameters.AddWithValue("@ArticleTypeID", articleTypeID);
                DataTable myTable = this._connectData.GetDataTable(cmd);
                return myTable;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                return null;
            }
        }
    }
}
