/*
 * Manages rows of the Product table. It covers inserting a product, reading the highest ProductID,
 * changing a product's status, deleting one, and raising its view count through the stored
 * procedure sp_IncreaseProductViewNumber. Each method takes a connection from the ConnectGetData
 * instance created in the constructor and runs one parameterized command. Error handling differs
 * by method: ProductCreate and ProductDelete turn any exception inside their try into false,
 * ChangeProductStatus lets exceptions reach the caller, and IncreaseProductView swallows only
 * SqlException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace ralvenia.AppCode
{
    public class Product
    {
        /// <summary>
        /// Shared data helper supplying connections and DataTables to the methods below.
        /// </summary>
        public ConnectGetData _connectData;
        public Product()
        {
            _connectData = new ConnectGetData();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="productTypeID"></param>
        /// <param name="memberID"></param>
        /// <param name="title"></param>
        /// <param name="introduce"></param>
        /// <param name="productStatusID"></param>
        /// <param name="viewNumber"></param>
        /// <param name="postUser"></param>
        /// <param name="editUser"></param>
        /// <returns></returns>
        public bool ProductCreate(int productTypeID, int memberID, string title, string introduce, int productStatusID, string viewNumber, string postUser, string editUser)
        {
            SqlConnection _sqlCon = _connectData.GetConnect();
            // The connection is opened before the try, so a failure to open surfaces as an
            // exception rather than as false.
            _sqlCon.Open();
            try
            {
                // Columns are named in the insert, so the parameter order does not depend on the
                // table layout; viewNumber, postUser and editUser are passed as strings exactly as
                // received.
                string sql = "Insert into Product(ProductTypeID, MemberID, Title, Introduce, ProductStatusID, ViewNumber, PostUser, EditUser) values(@ProductTypeID, @MemberID, @Title, @Introduce, @ProductStatusID, @ViewNumber, @PostUser, @EditUser)";
                SqlCommand cmd = new SqlCommand(sql, _sqlCon);
                cmd.Parameters.AddWithValue("@ProductTypeID", productTypeID);
                cmd.Parameters.AddWithValue("@MemberID", memberID);
                cmd.Parameters.AddWithValue("@Title", title);
                cmd.Parameters.AddWithValue("@Introduce", introduce);
                cmd.Parameters.AddWithValue("@ProductStatusID", productStatusID);
                cmd.Parameters.AddWithValue("@ViewNumber", viewNumber);
                cmd.Parameters.AddWithValue("@PostUser", postUser);
                cmd.Parameters.AddWithValue("@EditUser", editUser);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                _sqlCon.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                _sqlCon.Close();
                return false;
            }
            // True means only that no exception was raised; the affected-row count is not checked.
            return true;
        }
        /// <summary>
        /// Tìm product id cao nhat
        /// </summary>
        /// <returns></returns>
        public int GetTheMaxProductID()
        {
            // Goes through the string overload of GetDataTable, and the first row's maxID is
            // converted with Convert.ToInt32.
            string sqlText = "select MAX(ProductID) as maxID from  Product";
            DataTable _dtb = _connectData.GetDataTable(sqlText);
            if (_dtb.Rows.Count > 0)
            {
                return Convert.ToInt32(_dtb.Rows[0]["maxID"]);
            }
            else
            {
                return 0;
            }

        }
        /// <summary>
        /// cập nhật lại tình trạng chạy và không chạy
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="status"></param>
        public void ChangeProductStatus(string productID, string status)
        {
            SqlConnection _sqlCon = _connectData.GetConnect();
            _sqlCon.Open();
            // Both values arrive as strings and are sent as string parameters; with no try block,
            // a failed update throws to the caller.
            string sql = "update Product set ProductStatusID = @Status where ProductID = @ProductID";
            SqlCommand cmd = new SqlCommand(sql, _sqlCon);
            cmd.Parameters.AddWithValue("@ProductID", productID);
            cmd.Parameters.AddWithValue("@Status", status);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            _sqlCon.Close();
        }
        /// <summary>
        /// Ham xoá mot bai
        /// </summary>
        /// <param name="productID"></param>
        /// <returns></returns>
        public bool ProductDelete(string productID)
        {
            SqlConnection _sqlCon = _connectData.GetConnect();
            _sqlCon.Open();
            try
            {
                string sql = "delete from Product  where ProductID = @ProductID";
                SqlCommand cmd = new SqlCommand(sql, _sqlCon);
                cmd.Parameters.AddWithValue("@ProductID", productID);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                _sqlCon.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                return false;
            }
            // As with ProductCreate, true is returned whether or not a row with that id existed.
            return true;
        }
        /// <summary>
        /// Ham teng so view cua san pham hoat trang web len
        /// </summary>
        /// <param name="ProductID"></param>
        public void IncreaseProductView(string ProductID)
        {
            SqlConnection _sqlCon = _connectData.GetConnect();
            _sqlCon.Open();
            try
            {
                SqlCommand cmd = new SqlCommand("sp_IncreaseProductViewNumber", _sqlCon);
                // Runs the stored procedure by name with the id typed as NVarChar; only
                // SqlException is caught and logged, and other exceptions propagate.
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@ProductID", SqlDbType.NVarChar).Value = ProductID;
                cmd.ExecuteNonQuery();
                _sqlCon.Dispose();
                _sqlCon.Close();
            }
            catch (SqlException ex)
            {
                Console.WriteLine("SQL Error" + ex.Message);
            }
        }
    }
}
