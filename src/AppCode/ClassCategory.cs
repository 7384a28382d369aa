/*
 * Loads every row of the ClassCategory table through ConnectGetData, using a fixed query held in a
 * field.
 */
using System.Linq;
using System.Web;
using System.Data;

namespace ralvenia.AppCode
{
    public class ClassCategory
    {
        ConnectGetData _connectData = new ConnectGetData();
        string _getAllClassCategorySql = "select * from ClassCategory";

        public DataTable GetAllClassCategory() {
            return _connectData.GetDataTable(_getAllClassCategorySql);
        }

       
    }
}
