/*
 * Loads every row of the ProductType table through ConnectGetData, using a fixed query held in a
 * field.
 */
using System.Linq;
using System.Web;
using System.Data;

namespace ralvenia.AppCode
{
    public class ProductType
    {
        ConnectGetData _connectData = new ConnectGetData();
        string _getAllProductTypeSql = "select * from ProductType";

        public DataTable GetAllProductType() { 
            return _connectData.GetDataTable(_getAllProductTypeSql);
        }
    }
}
