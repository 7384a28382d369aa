using System.Data.SqlClient;
using System.Data;
using System.Configuration;

namespace ralvenia.AppCode
{
    public class ConnectGetData
    {
        public ConnectGetData()
        { }
        //Phuc vu cac loi goi du lieu
        //*************HAM GET DU LIEU************************
        public SqlConnection GetConnect()
        {
            // Throws NullReferenceException when the configuration has no "LocalSqlServer" entry.
            string str = ConfigurationManager.ConnectionStrings["LocalSqlServer"].ConnectionString;
            SqlConnection cn = new SqlConnection(str);
            // The connection is returned closed; the caller opens and closes it.
            return cn;
        }
        //Goi cau lenh select dua du lieu vao dataset
        public DataSet GetDataSet(string sqlDS)
        {
            SqlConnection cn = GetConnect();
            SqlDataAdapter cmd = new SqlDataAdapter(sqlDS, cn);
            DataSet ds = new DataSet();
            // Fill opens a closed connection itself and closes it again, so no Open call is
            // needed.
            cmd.Fill(ds);
            return ds;
        }
        // Hàm cho kết quả là một datatable
        public DataTable GetDataTable(string sqlDT)
        {
            SqlConnection cn = GetConnect();
            SqlDataAdapter cmd = new SqlDataAdapter(sqlDT, cn);
            DataTable dt = new DataTable();
            cmd.Fill(dt);
            return dt;
        }
        //Ham tra ve datatable
        internal DataTable GetDataTable(SqlCommand cmd)
        {
            SqlDataAdapter ad = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();
            ad.Fill(dt);
            return dt;
        }
        //**************HAM NON-EXCUTE SQL COMMAND***********************
        public void ExecuteNonQuery(string sqlENQ)
        {
            SqlConnection cn = GetConnect();
            // Unlike Fill, ExecuteNonQuery needs the connection to be open already.
            cn.Open();
            SqlCommand cmd = new SqlCommand(sqlENQ, cn);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            cn.Close();
        }
    }
}
