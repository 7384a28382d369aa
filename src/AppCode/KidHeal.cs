/*
 * Stores and reads per-kid health records (weight, height, their notes and a result) in SQL
 * Server. Each data method gets a connection from ConnectGetData.GetConnect and builds a
 * parameterised command. It then either runs the command itself or hands it to
 * ConnectGetData.GetDataTable. Inserts, updates and deletes target the KidHealInformation table,
 * the single and per-kid lookups read KidHealInfoView, and the paging pair reads the table
 * directly: TotalHealOfOneKid sizes the page links and GetHealPaged fetches one page. Create and
 * Update catch errors and return false, while Delete and the reads let exceptions reach the
 * caller.
 */
using System;
using System.Linq;
using System.Web;
using System.Data.SqlClient;
using System.Data;

namespace ralvenia.AppCode
{
    public class KidHeal
    {
        /// <summary>
        /// Helper that supplies the connection for each query below and fills DataTables from
        /// commands; created once per KidHeal instance.
        /// </summary>
        public ConnectGetData _connectData;
        public KidHeal()
        {
            _connectData = new ConnectGetData();
        }

        #region Create function

        /// <summary>
        /// Inserts one record and stores teacherID as MemberID. Every value goes in as a string
        /// through AddWithValue, so all seven are sent as text parameters. Returns true after the
        /// insert runs and false if anything in the try throws, including a failed Open.
        /// </summary>
        public bool KidHealCreate(string teacherID, string kidID, string kidWeight, string weightNotice, string kidHeight, string heightNotice, string result)
        {
            SqlConnection sqlConn = _connectData.GetConnect();

            try
            {
                string strQuery = "insert KidHealInformation(KidID, MemberID, KidWeight, WeightNotice, KidHeight, HeightNotice, Result) values(@kidID, @teacherID, @kidWeight, @weightNotice, @kidHeight, @heightNotice, @result)";

                SqlCommand cmdInsert = new SqlCommand(strQuery, sqlConn);

                cmdInsert.Parameters.AddWithValue("@kidID", kidID);
                cmdInsert.Parameters.AddWithValue("@teacherID", teacherID);
                cmdInsert.Parameters.AddWithValue("@kidWeight", kidWeight);
                cmdInsert.Parameters.AddWithValue("@weightNotice", weightNotice);
                cmdInsert.Parameters.AddWithValue("@kidHeight", kidHeight);
                cmdInsert.Parameters.AddWithValue("@heightNotice", heightNotice);
                cmdInsert.Parameters.AddWithValue("@result", result);

                sqlConn.Open();
                cmdInsert.ExecuteNonQuery();
                cmdInsert.Dispose();
                sqlConn.Close();
            }
            catch (Exception ex)
            {
                // The success path's Close was skipped when the error happened, so the connection
                // is closed here before returning false.
                sqlConn.Close();
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                return false;
            }
            return true;
        }
        #endregion

        #region Update function

        /// <summary>
        /// Rewrites every field of the record chosen by kidInformationID, including MemberID, so
        /// the teacher passed in replaces the one stored. The affected-row count is ignored: an ID
        /// that matches nothing still returns true, and only an exception returns false.
        /// </summary>
        internal bool KidHealUpdate(string teacherID, string kidInformationID, string kidWeight, string weightNotice, string kidHeight, string heightNotice, string result)
        {
            string strQuery = "update KidHealInformation set MemberID=@teacherID, KidWeight=@kidWeight, WeightNotice=@weightNotice, KidHeight=@kidHeight, HeightNotice=@heightNotice, Result=@result where KidInformationID = @kidInformationID";
            SqlConnection sqlConn = _connectData.GetConnect();
            try
            {
                SqlCommand cmdUpdate = new SqlCommand(strQuery, sqlConn);
                cmdUpdate.Parameters.AddWithValue("@kidInformationID", kidInformationID);
                cmdUpdate.Parameters.AddWithValue("@teacherID", teacherID);
                cmdUpdate.Parameters.AddWithValue("@kidWeight", kidWeight);
                cmdUpdate.Parameters.AddWithValue("@weightNotice", weightNotice);
                cmdUpdate.Parameters.AddWithValue("@kidHeight", kidHeight);
                cmdUpdate.Parameters.AddWithValue("@heightNotice", heightNotice);
                cmdUpdate.Parameters.AddWithValue("@result", result);

                sqlConn.Open();
                cmdUpdate.ExecuteNonQuery();
                cmdUpdate.Dispose();
                sqlConn.Close();
            }
            catch (Exception ex)
            {
                sqlConn.Close();
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                return false;
            }
            return true;
        }
        #endregion

        #region Define class to get data
        internal DataTable GetKidHealInformation(string kidID)
        {
            SqlConnection sqlConn = _connectData.GetConnect();
            string strQuery = "select * from KidHealInfoView where KidID = @kidID";

            SqlCommand cmdGetData = new SqlCommand(strQuery, sqlConn);
            cmdGetData.Parameters.AddWithValue("@kidID", kidID);

            return _connectData.GetDataTable(cmdGetData);
        }

        /// <summary>
        /// Returns the first view row for a record ID; Rows[0] throws when no row matches, so the
        /// caller has to handle that case.
        /// </summary>
        internal DataRow GetOneRecordKidHealthInformation(string kidInformationID)
        {
            SqlConnection sqlConn = _connectData.GetConnect();
            string strQuery = "select * from KidHealInfoView where KidInformationID = @kidInformationID";

            SqlCommand cmdGetData = new SqlCommand(strQuery, sqlConn);
            cmdGetData.Parameters.AddWithValue("@kidInformationID", kidInformationID);

            return _connectData.GetDataTable(cmdGetData).Rows[0];
        }
        #endregion

        #region Delete function
        /// <summary>
        /// Open sits before the try, and the finally closes the connection whether or not the
        /// delete throws; errors are not caught here and reach the caller.
        /// </summary>
        internal void DeleteKidHealInfo(string kidInformationID)
        {
            SqlConnection sqlConn = _connectData.GetConnect();
            string strQuery = "Delete KidHealInformation  where KidInformationID = @kidInformationID ";
            SqlCommand cmdDelete = new SqlCommand(strQuery, sqlConn);
            cmdDelete.Parameters.AddWithValue("@kidInformationID", kidInformationID);

            sqlConn.Open();
            try
            {
                cmdDelete.ExecuteNonQuery();
                cmdDelete.Dispose();
            }
            finally
            {
                sqlConn.Close();
            }
        }

        #endregion

        #region Managing pagination
        /// <summary>
        /// Counts this kid's rows in the table, not the view. The connection is opened before the
        /// command is built, and the finally closes it even when ExecuteScalar throws.
        /// </summary>
        public int? TotalHealOfOneKid(string kidID)
        {
            SqlConnection sqlConn = _connectData.GetConnect();
            sqlConn.Open();
            string strTotalQuery = "SELECT COUNT(*) FROM KidHealInformation WHERE  KidID = @kidID";

            SqlCommand cmdTotalNumber = new SqlCommand(strTotalQuery, sqlConn);
            cmdTotalNumber.Parameters.AddWithValue("@kidID", kidID);
            object result;
            try
            {
                result = cmdTotalNumber.ExecuteScalar();
            }
            finally
            {
                sqlConn.Close();
            }

            // Null or DBNull maps to null; otherwise COUNT(*) arrives as an int, so the cast
            // holds. The pages in this document call GetValueOrDefault, so null counts as 0.
            if (result == null || result.GetType() == typeof(DBNull))
            {
                return null;
            }
            return (int)result;
        }
        public DataTable GetHealPaged(int pageIndex, int step, string kidID)
        {
            // Maps a 1-based page to an inclusive row range: pageIndex 2 with step 15 gives rows
            // 16 to 30, and pageIndex 1 gives rows 1 to 15.
            int lowerlimit = ((pageIndex - 1) * step) + 1;
            int upperlimit = lowerlimit + step - 1;
            // ROW_NUMBER numbers this kid's rows from the highest KidInformationID down, and
            // BETWEEN keeps only the requested range, so page 1 holds the highest IDs. Each
            // returned row also carries the extra number column.
            string strQuery = "SELECT * FROM (SELECT  ROW_NUMBER() OVER(ORDER BY KidInformationID DESC) AS number, * FROM KidHealInformation where KidID = @kidID ) AS TempTable WHERE number BETWEEN @startRowIndex AND @endRowIndex";
            SqlConnection sqlConn = _connectData.GetConnect();
            SqlCommand cmdGetData = new SqlCommand(strQuery, sqlConn);

            cmdGetData.Parameters.AddWithValue("@kidID", kidID);
            cmdGetData.Parameters.AddWithValue("@startRowIndex", lowerlimit);
            cmdGetData.Parameters.AddWithValue("@endRowIndex", upperlimit);

            DataTable _dt = _connectData.GetDataTable(cmdGetData);

            return _dt;
        }
        #endregion
    }
}
