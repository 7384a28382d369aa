/*
 * Shows a parent their own children. Only a session with a member ID and role "4", the role
 * CreateParent gives parents, gets its kid list loaded into _dttKid; anyone else, or any load
 * error, is redirected to the home page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ralvenia.AppCode;

namespace ralvenia.module
{
    public partial class ParentKidList : System.Web.UI.Page
    {
        protected Kid _kid = new Kid();

        protected KidWall _kidWall = new KidWall();

        protected DataTable _dttKid;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (Session["memberID"].ToString() != "" && Session["role"].ToString() == "4")
            {
                try
                {
                    _dttKid = _kid.GetParentKidList(Session["memberID"].ToString());
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    Response.Redirect("../module/Home.aspx");
                }


            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }

            // Response.Redirect ends the response, so this runs only for an authorised parent
            // whose list loaded.
            Session["Common_articleTypeID"] = "1";
        }
    }
}
