/*
 * Collects page helpers: reformatting date text, replacing accented letters with plain ones,
 * cutting HTML down to a plain-text teaser, counting rows, page arithmetic for pagers, escaping
 * characters, clearing a folder tree and hashing text. The methods keep no state between calls.
 * Only TotalNumberOfTable uses the ConnectGetData instance created in the constructor.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace ralvenia.AppCode
{
    /// <summary>
    /// Summary description for General
    /// </summary>
    public class General
    {
        public ConnectGetData _connectData;

        public General()
        {
            _connectData = new ConnectGetData();
        }

        public string ConvertDateToDayFirst(string strDate)
        {            
            // DateTime.Parse reads the text under the current culture, so which part is taken as
            // the day depends on the server's culture settings.
            return DateTime.Parse(strDate).ToString("dd/MM/yyyy");
        }
        public string ConvertDateTimeToDayFirst(string strDate)
        {
            return DateTime.Parse(strDate).ToString("dd/MM/yyyy HH:mm:ss");
        }
        public string ConvertDateTimeToDayFirstAmPm(string strDate)
        {
            return DateTime.Parse(strDate).ToString("dd/MM/yyyy HH:mm tt");
        }

        public string ConvertDateToMonthFirst(string strDate)
        {
            if (strDate != null && strDate != "")
            {
                // The text is split on both '/' and space, so "dd/MM/yyyy HH:mm" yields four
                // parts. The first two are swapped and the time is dropped, giving "MM/dd/yyyy".
                // Input with fewer than three parts makes the index lookups throw.
                string[] dateParts = strDate.Split(new char[] { '/', ' ' });
                strDate = dateParts[1] + "/" + dateParts[0] + "/" + dateParts[2];
            }
            return strDate;
        }

        public static string filter(string str)
        {
            string[] signs = new string[] { "aAeEoOuUiIdDyY",
							"áàạảãâấầậẩẫăắằặẳẵ",
							"ÁÀẠẢÃÂẤẦẬẨẪĂẮẰẶẲẴ",
							"éèẹẻẽêếềệểễ",
							"ÉÈẸẺẼÊẾỀỆỂỄ",
							"óòọỏõôốồộổỗơớờợởỡ",
							"ÓÒỌỎÕÔỐỒỘỔỖƠỚỜỢỞỠ",
							"úùụủũưứừựửữ",
							"ÚÙỤỦŨƯỨỪỰỬỮ",
							"íìịỉĩ",
							"ÍÌỊỈĨ",
							"đ",
							"Đ",
							"ýỳỵỷỹ",
							"ÝỲỴỶỸ" };
            // Row 0 holds the replacement letters, and every character in row i becomes character
            // i - 1 of row 0. So row 1 maps to 'a', row 2 to 'A', and row 11 to 'd'.
            for (int i = 1; i < signs.Length; i++)
            {
                for (int j = 0; j < signs[i].Length; j++)
                    str = str.Replace(signs[i][j], signs[0][i - 1]);
            }
            return str;
        }


        /// <summary>
        /// Tags are stripped first. Text longer than length is then cut at its last space within
        /// the first length characters, and " ..." is added. For example, "&lt;b&gt;Hello world
        /// again&lt;/b&gt;" with length 10 becomes "Hello ...".
        /// </summary>
        public string CutString(string str, int length)
        {

            bool flagNext = true;
            while (flagNext)
            {
                try
                {
                    // Once no '<' remains, IndexOf returns -1 and Substring throws, which the
                    // catch turns into the loop's exit. Replace removes every copy of the found
                    // tag in one step.
                    string strtemp = str.Substring(str.IndexOf('<'), str.IndexOf('>') - str.IndexOf('<') + 1);
                    str = str.Replace(strtemp, "");
                    if (strtemp == "") flagNext = false;
                }
                catch (Exception)
                {
                    flagNext = false;
                }
            }
            //cut at the last space before length, or at length when there is none
            int lastSpace = (str.Length > length) ? str.Substring(0, length).LastIndexOf(' ') : -1;
            str = (str.Length > length) ? str.Substring(0, length).Substring(0, (lastSpace < 0) ? length : lastSpace) + " ..." : str;
            // This is a single pass, so three spaces in a row shrink to two, not one.
            return str.Replace("  ", " ");   
        }


        /// <summary>
        /// ExecuteScalar returns the first column of the first row. COUNT(*) gives an int, which
        /// the cast unboxes, and null is returned only for a null or DBNull result.
        /// </summary>
        public int? TotalNumberOfTable(string tableName)
        {
            SqlConnection conn = _connectData.GetConnect();
            conn.Open();

            string sql = "SELECT COUNT(*)FROM " + tableName;
            SqlCommand cmd = new SqlCommand(sql, conn);
            object val = cmd.ExecuteScalar();
            conn.Close();

            if (val == null || val.GetType() == typeof(DBNull))
            {
                return null;
            }
            else
            {
                return (int)val;
            }
        }

        /// <summary>
        /// The quotient is rounded up: 23 items at 10 per page gives 2.3, so 3. A pagestep of 0, or
        /// a result beyond the Int16 range, makes Convert.ToInt16 throw OverflowException.
        /// </summary>
        public int Divide(int numberpage, int pagestep)
        {
            return Convert.ToInt16(Math.Ceiling(Convert.ToDouble(numberpage) / Convert.ToDouble(pagestep)));
        }

        /// <summary>
        /// Works the same as Divide but rounds down, so 23 and 10 give 2.
        /// </summary>
        public int DivideFloor(int numberpage, int pagestep)
        {
            return Convert.ToInt16(Math.Floor(Convert.ToDouble(numberpage) / Convert.ToDouble(pagestep)));
        }

        public string ReplaceSpecialCharacters(string input)
        {
            // ampersand must be replaced first
            input = input.Replace("&", "&amp;");
            input = input.Replace("'", "&apos;");
            input = input.Replace("<", "&lt;");
            input = input.Replace(">", "&gt;");
            return input;
        }

        /// <summary>
        /// Removes every file and subfolder but keeps the directory itself. Each subfolder is
        /// emptied by recursion, then the method pauses one second, then deletes the subfolder with
        /// recursive true if it still exists.
        /// </summary>
        public void DeleteSubfolderAndItem(DirectoryInfo directory)
        {//Xoa con subFolder
            foreach (FileInfo file in directory.GetFiles())
            {
                file.Delete();
            }
           
            foreach (DirectoryInfo subdir in directory.GetDirectories())
            {
                this.DeleteSubfolderAndItem(subdir);
                System.Threading.Thread.Sleep(1000);
                if (subdir.Exists) subdir.Delete(true);
            }
        }

        public string ComputeHash(string input, HashAlgorithm algorithm)
        {
            byte[] inputBytes = Encoding.UTF8.GetBytes(input);

            byte[] hash = algorithm.ComputeHash(inputBytes);

            // BitConverter writes each byte as two uppercase hex digits joined by hyphens, so the
            // bytes 0x0A and 0xFF give "0A-FF".
            return BitConverter.ToString(hash);
        }

    }
}
