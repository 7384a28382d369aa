/*
 * Shows the class kid list for a logged-in member whose session role is "3", loading it through
 * Kid.GetTeacherKidList with the session memberID. Any other session state, or a failed lookup,
 * redirects to Home.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using ralvenia.AppCode;
namespace ralvenia.module
{
    public class TeacherKidList : System.Web.UI.Page
    {
        protected Kid _kid = new Kid();

        protected DataTable _dttKid;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && Session["role"].ToString() == "3")
            {
                try
                {
                    _dttKid = _kid.GetTeacherKidList(Session["memberID"].ToString());


                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    Response.Redirect("../module/Home.aspx");
                }
            }else
            {
                 Response.Redirect("../module/Home.aspx");
            }
            // Reached only after a successful load, because each Redirect above ends the request.
            Session["Common_articleTypeID"] = "1";
        }

    }
}
