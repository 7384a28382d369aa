using System;

namespace ralvenia.module
{
    public partial class LoginForm : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //Trang dang xem, ProcessLogin quay ve day sau khi dang nhap hoac dang xuat
            if (Request.QueryString["notice"] == null)
            {
                Session["Common_currentPageLink"] = Request.RawUrl;
            }
        }
    }
}
