/*
 * Stores and summarizes product ratings through a ConnectGetData helper created per instance.
 * RatingCreateOrRecreate first looks for a row for the product and member pair. It then updates
 * that row's mark or inserts a new row, so each pair keeps one mark. AverageMark averages a
 * product's marks in SQL and rounds to the nearest half point. Both methods catch exceptions and
 * report failure as false or 0.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace ralvenia.AppCode
{
    public class Rating
    {
        /// <summary>
        /// Helper shared by both methods; each call opens the connection returned by its
        /// GetConnect.
        /// </summary>
        public ConnectGetData _connectData;
        public Rating()
        {
            _connectData = new ConnectGetData();
        }

        /// <summary>
        /// Create rating or recreate rating (if this member has rated before)
        /// </summary>
        /// <param name="productID">Rating productId</param>
        /// <param name="memberID">If rating is from Member, memberId is not null. 
        /// Otherwisse, env, memberId is null</param>
        public bool RatingCreateOrRecreate(string productID, string memberID, string ratingMark)
        {
            try
            {

                SqlConnection myConnection = _connectData.GetConnect();
                myConnection.Open();

                //update if member has rate before
                string queryStatement0 = "select * from Rating where ProductID = @ProductID and MemberID = @MemberID";
                SqlCommand myCommand0 = new SqlCommand(queryStatement0, myConnection);
                myCommand0.Parameters.AddWithValue("@ProductID", productID);
                myCommand0.Parameters.AddWithValue("@MemberID", memberID);
                // The lookup only chooses between update and insert; any returned row sends the
                // call down the update path.
                DataTable dt = _connectData.GetDataTable(myCommand0);
                if (dt.Rows.Count > 0)
                {
                    string queryStatement = "update Rating set RatingMark = @RatingMark where ProductID = @ProductID and MemberID = @MemberID";
                    SqlCommand myCommand = new SqlCommand(queryStatement, myConnection);
                    myCommand.Parameters.AddWithValue("@ProductID", productID);
                    myCommand.Parameters.AddWithValue("@MemberID", memberID);
                    myCommand.Parameters.AddWithValue("@RatingMark", ratingMark);
                    myCommand.ExecuteNonQuery();
                    myCommand.Dispose();
                }
                //create if member rate first time
                else
                {
                    string queryStatement = "Insert into Rating(ProductID, MemberID, RatingMark) values(@ProductID, @MemberID, @RatingMark)";
                    SqlCommand myCommand = new SqlCommand(queryStatement, myConnection);
                    myCommand.Parameters.AddWithValue("@ProductID", productID);
                    myCommand.Parameters.AddWithValue("@MemberID", memberID);
                    myCommand.Parameters.AddWithValue("@RatingMark", ratingMark);
                    myCommand.ExecuteNonQuery();
                    myCommand.Dispose();
                }
                myConnection.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                // Any failure in the lookup, the write or opening the connection ends here, and
                // the caller only sees false.
                return false;
            }
            return true;
        }


        public double AverageMark(string productID)
        {
            SqlConnection myConnection = _connectData.GetConnect();
            try
            {

                myConnection.Open();

                // The cast to float makes AVG return a fractional average rather than an integer
                // one.
                string queryStatement = "select AVG(Cast(RatingMark as float)) from Rating where ProductID = @ProductID";
                SqlCommand myCommand = new SqlCommand(queryStatement, myConnection);
                myCommand.Parameters.AddWithValue("@ProductID", productID);
                Object result = myCommand.ExecuteScalar();
                myConnection.Close();
                //round number to divide 2
                double output = Math.Round(Convert.ToDouble(result) * 2) / 2;
                return output;
            }
            catch (Exception ex)
            {
                myConnection.Close();
                Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                return 0;
            }
        }
    }
}
