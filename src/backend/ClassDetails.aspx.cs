/*
 * Shows one class's teachers and kids for roles 1, 2, 6 and 7. Page_Load takes the class ID and
 * name from the query string and loads both lists into protected fields that the page markup can
 * read. Any error goes to AdminError.aspx, and other roles go to Home.aspx.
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

namespace ralvenia.backend
{
public class ClassDetails : System.Web.UI.Page
{
    protected Label Label1;
    protected Label Label5;
    protected Label Label4;
    protected Label Label020;
    protected Label Label021;
    protected Label Label023;
    protected Label Label2;
    protected Label Labe0l5;
    protected Label Label3;
    protected Label Label025;
    protected Label Label024;
    protected Label Label055;
    protected Label Label026;

    protected Class _class = new Class();
    protected Kid _kid = new Kid();
    protected Teacher _teacher = new Teacher();
    protected DataTable _dttTeacher;
    protected DataTable _dttKid;
    protected string _classID = "";
    protected string _className = "";

	protected void Page_Load(object sender, EventArgs e)
	{
        if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
        {
            try
            {
                // Both hidClassID and hidClassName must be present; if either is missing, nothing
                // is loaded and both tables stay null.
                if (Request.QueryString["hidClassID"] != null && Request.QueryString["hidClassName"] != null)
                {
                    _classID = Request.QueryString["hidClassID"].ToString();
                    _className = Request.QueryString["hidClassName"].ToString();

                    // The same class ID feeds both lookups, so the teachers and kids refer to one
                    // class.
                    _dttTeacher = _teacher.GetClassTeacher(_classID);
                    _dttKid = _kid.GetClassKids(_classID);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }

        else
        {
            Response.Redirect("../module/Home.aspx");
        }
	}
}
}
