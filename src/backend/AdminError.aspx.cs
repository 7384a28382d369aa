/*
 * Backs an error page shown only to signed-in members whose session role appears in the list at
 * the check; all others are redirected to the home page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using ralvenia.AppCode;

namespace ralvenia.backend
{
    public partial class AdminError : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //Check user authorized
            if (Session["memberID"].ToString() != "" &&
                "1,2,5,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                string getLblNotice = "";
                if (Request.QueryString["lblNotice"] != null)
                {
                    getLblNotice = Request.QueryString["lblNotice"].ToString();
                }
                if (getLblNotice == "noparent")
                {
                }
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }
    }
}
