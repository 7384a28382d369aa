using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;

namespace ralvenia.AppCode
{
   /// <summary>
   /// Holds a signed-in member's identity and role as plain settable values. Nothing here checks
   /// them, so IsAuthorized stays false until a caller sets it.
   /// </summary>
   public class MemberObjectForAuthorrization
    {
        //khai bao cac thuoc tinh cua doi tuong

        //Khai báo biến Kiểm tra có authorization hay không, giá trị mặc định ban đầu là false
        private bool isAuthorized = false;

        //Hàm thực hiện việc đặt và lấy giá trị ở biến cục bộ isAuthorized
        public bool IsAuthorized
        {
            set
            {
                isAuthorized = value;
            }
            get
            {
                return isAuthorized;
            }
        }

        //Hàm thực hiện việc đặt và lấy giá trị của trường MemberID
        public string MemberID
        {
            get
            {
                return memberID;
            }
            set
            {
                memberID = value;
            }
        }
        private string memberID;

        //Hàm thực hiện việc đặt và lấy giá trị của trường username
        public string username
        {
            // The username property reads and writes the memberName field. There is no field named
            // after the property.
            get
            {
                return memberName;
            }
            set
            {
                memberName = value;
            }
        }
        private string memberName;

        //Hàm thực hiện việc đặt và lấy giá trị của trường Fullname
        public string Fullname
        {
            get
            {
                return fullName;
            }
            set
            {
                fullName = value;
            }
        }
        private string fullName;

        //Hàm thực hiện việc đặt và lấy giá trị của trường RoleID
        public int RoleID
        {
            get
            {
                return roleID;
            }
            set
            {
                roleID = value;
            }
        }
        /// <summary>
        /// An unassigned RoleID is 0, so a role comparison made before it is set sees 0.
        /// </summary>
        private int roleID;

        //Hàm thực hiện việc đặt và lấy giá trị của trường Avatar lưu trong DB
        public string Avatar
        {
            get
            {
                return avatar;
            }
            set
            {
                avatar = value;
            }
        }
        private string avatar;

        //Hàm thực hiện việc đặt và lấy giá trị của trường ClassID
        public string ClassID
        {
            get
            {
                return classID;
            }
            set
            {
                classID = value;
            }
        }
        private string classID;

        //Hàm thực hiện việc đặt và lấy giá trị của trường MemberVisible
        public bool MemberVisible
        {
            get
            {
                return memberVisible;
            }
            set
            {
                memberVisible = value;
            }
        }
        /// <summary>
        /// Defaults to false, the same as isAuthorized.
        /// </summary>
        private bool memberVisible;

    }
}
