/*
 * Stores and reads the chat messages of a conversation through the connection helper created in
 * the constructor. MessageCreate inserts a message and then overwrites both read flags of its
 * conversation on the same open connection, so a new message changes the unread state for each
 * side. checkMessageOwner confirms who sent a message before an edit. GetMessagePaged and
 * TotalMessageOfOneConversation together drive page-by-page display, and ContentMessageUpdate
 * rewrites the text of one message.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace ralvenia.AppCode
{
    public class Message
    {
        /// <summary>
        /// Shared by every method; each call asks it for a connection through GetConnect.
        /// </summary>
        public ConnectGetData _connectData = null;

        //Hàm khởi tạo lớp Message
        public Message()
        {
            _connectData = new ConnectGetData();
        }
        /// <summary>
        /// The insert runs before the flag update. On any failure the connection is closed and the
        /// exception is rethrown, so a failed insert leaves the flags untouched, while a failure in
        /// the update keeps the message already inserted.
        /// </summary>
        public void MessageCreate(string conversationID, string memberIDSend, string content, string isReadOwner, string isReadClass)
        {
            SqlConnection con = _connectData.GetConnect();
            try
            {
                con.Open();
                // Four values are listed without column names, so they follow the table's column
                // order, and the last column takes its default.
                string sql = "insert [Message] values (@ConversationID, @MemberIDSend, @Content, default)";
                SqlCommand cmd = new SqlCommand(sql, con);
                cmd.Parameters.AddWithValue("@ConversationID", conversationID);
                cmd.Parameters.AddWithValue("@MemberIDSend", memberIDSend);
                cmd.Parameters.AddWithValue("@Content", content);
                cmd.ExecuteNonQuery();
                cmd.Dispose();

                string sql2 = "update [Conversation] set IsReadOwner = @IsReadOwner, IsReadClass = @IsReadClass where ConversationID = @ConversationID";
                SqlCommand cmd2 = new SqlCommand(sql2, con);
                cmd2.Parameters.AddWithValue("@IsReadOwner", isReadOwner);
                cmd2.Parameters.AddWithValue("@IsReadClass", isReadClass);
                cmd2.Parameters.AddWithValue("@ConversationID", conversationID);
                cmd2.ExecuteNonQuery();
                cmd2.Dispose();
                con.Close();
            }
            catch (Exception ex)
            {
                con.Close();
                System.Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                throw;
            }
        }

        //Kiểm tra Message có phải thuộc MemberID
        public Boolean checkMessageOwner(string messageID, string memberID)
        {
            // Stays false unless a row matches both the message ID and the sender, so errors and
            // unknown IDs both read as "not the owner".
            Boolean kt = false;
            try
            {
                string strSQL = "select * from Message where MessageID = @MessageID and MemberIDSend =@MemberIDSend ";
                SqlCommand cmd = new SqlCommand(strSQL, _connectData.GetConnect());
                cmd.Parameters.AddWithValue("@MessageID", messageID);
                cmd.Parameters.AddWithValue("@MemberIDSend", memberID);
                System.Data.DataTable dt = _connectData.GetDataTable(cmd);
                if (dt.Rows.Count > 0)
                    kt = true;
                cmd.Dispose();             
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Error error error: " + ex.StackTrace);
                return kt;
            }
            return kt;
        }
        //Phân trang Message
        public DataTable GetMessagePaged(int pageIndex, int step, string ConversationID)
        {
            // Turns a 1-based page number into an inclusive row range; pageIndex 3 with step 10
            // gives rows 21 to 30.
            int startRowIndex = ((pageIndex - 1) * step + 1);
            int endRowIndex = startRowIndex + step - 1;
            // ROW_NUMBER ordered by MessageID numbers the messages of the conversation in
            // ascending ID order, so page 1 holds the lowest IDs.
            string sql = "SELECT * FROM (SELECT  ROW_NUMBER() OVER(ORDER BY MessageID ) AS number, * FROM MessageView where ConversationID = @ConversationID ) AS TempTable WHERE number BETWEEN @startRowIndex AND @endRowIndex";           
            SqlConnection con = _connectData.GetConnect();
            con.Open();
            SqlCommand cmd = new SqlCommand(sql, con);
            cmd.Parameters.AddWithValue("@ConversationID", ConversationID);
            cmd.Parameters.AddWithValue("@startRowIndex", startRowIndex);
            cmd.Parameters.AddWithValue("@endRowIndex", endRowIndex);
            DataTable dt = _connectData.GetDataTable(cmd);
            con.Close();
            return dt;
        }

        // Tổng các message của một Conversation
        public int? TotalMessageOfOneConversation(string ConversationID)
        {
            SqlConnection conn = _connectData.GetConnect();
            conn.Open();

            String strSQL = "SELECT COUNT(*)FROM [Message] WHERE ConversationID = @ConversationID";
            SqlCommand myCommand = new SqlCommand(strSQL, conn);
            myCommand.Parameters.AddWithValue("@ConversationID", ConversationID);
            object result = myCommand.ExecuteScalar();
            conn.Close();

            // A null or DBNull scalar is returned as null rather than zero, so callers must handle
            // the nullable result.
            if (result == null || result.GetType() == typeof(DBNull))
            {
                return null;
            }
            else
            {
                return (int)result;
            }
        }

        //Update thay đổi ND Message
        public Boolean ContentMessageUpdate(string messageID, string messageContent)
        {
            SqlConnection con = _connectData.GetConnect();
            try
            {
                // Only the content changes; the sender and conversation stay as they were. Returns
                // false on any exception and true otherwise, even when no row has this messageID.
                string strSQLUpdate = "update [Message] set MessageContent = @MessageContent where MessageID = @MessageID";
                SqlCommand cmdUpdate = new SqlCommand(strSQLUpdate, con);
                cmdUpdate.Parameters.AddWithValue("@MessageContent", messageContent);
                cmdUpdate.Parameters.AddWithValue("@MessageID", messageID);
                con.Open();
                cmdUpdate.ExecuteNonQuery();
                cmdUpdate.Dispose();
                con.Close();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Co loiiii  : " + ex.StackTrace);
                return false;
            }
            return true;
        }
    }
}
