/*
 * Lists teachers for roles 1, 2, 6 and 7, filtered by a status value kept in the
 * TeacherList_ddlStatus cookie. A first request may carry a posted visibility toggle for one
 * teacher, which is applied before the list is read. The cookie (default "1") then chooses the
 * list and the drop-down selection. Changing the drop-down posts back, reloads the list with the
 * new value and writes that value to the cookie, so later visits start with the same filter.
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
public class TeacherList : System.Web.UI.Page
{
    protected HtmlForm formddl;
    protected DropDownList ddlShowTeacher;
    protected Label Label20;
    protected Label Label21;
    protected Label Label23;
    protected Label Label4;
    protected Label Label3;
    protected Label Label5;
    protected Label Label1;
    protected Label Label2;
    protected Label Label90;
    protected Label Label91;
    protected Label Label25;
    protected Label Label24;
    protected Label Label55;
    protected Label Label26;
    protected DataTable _dttTeacher;

	protected void Page_Load(object sender, System.EventArgs e)
	{
        if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
        {
            try
            {
                // Form fields are read here only on a non-postback request, which happens when
                // another page posts hidTeacherID and hidTeacherVisible to this one.
                if (!IsPostBack)
                {
                    if (Request.Form["hidTeacherVisible"] != null)
                    {
                        // The posted flag holds the current state and is inverted: "true" sets
                        // visibility "0" and "false" sets "1"; any other value changes nothing.
                        if (Request.Form["hidTeacherVisible"].ToString() == "true")
                        {
                            _teacher.SetMemberVisible(Request.Form["hidTeacherID"].ToString(), "0");
                        }

                        else if (Request.Form["hidTeacherVisible"].ToString() == "false")
                        {
                            _teacher.SetMemberVisible(Request.Form["hidTeacherID"].ToString(), "1");
                        }
                    }

                    if (Request.Cookies["TeacherList_ddlStatus"] == null)
                    {
                        // A missing cookie is created with status "1" and lasts one day.
                        HttpCookie cookie = new HttpCookie("TeacherList_ddlStatus", "1");
                        Response.Cookies.Add(cookie);
                        Request.Cookies.Add(cookie); // read below; Mono does not copy a response cookie into the request as .NET does
                        cookie.Expires = DateTime.Now.AddDays(1);
                    }

                    _dttTeacher = _teacher.GetTeacherList(Request.Cookies["TeacherList_ddlStatus"].Value);
                    ddlShowTeacher.SelectedValue = Request.Cookies["TeacherList_ddlStatus"].Value;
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
    
    /// <summary>
    /// Runs on postback, where Page_Load loads nothing, so this handler is what fills the list.
    /// </summary>
    protected void ddlShowTeacher_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            _dttTeacher = _teacher.GetTeacherList(ddlShowTeacher.SelectedValue);
            if (Request.Cookies["TeacherList_ddlStatus"] == null)
            {
                // This cookie gets no expiry date, unlike the one made in Page_Load.
                HttpCookie cookie = new HttpCookie("TeacherList_ddlStatus", ddlShowTeacher.SelectedValue); 
                Response.Cookies.Add(cookie);
            }

            else 
            {
                Response.Cookies["TeacherList_ddlStatus"].Value = ddlShowTeacher.SelectedValue;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            Response.Redirect("AdminError.aspx");
        }
    }

    public Class _class = new Class();
    /// <summary>
    /// Shared by Page_Load and the drop-down handler for the visibility change and the list
    /// lookups.
    /// </summary>
    public Teacher _teacher = new Teacher();
}
}
