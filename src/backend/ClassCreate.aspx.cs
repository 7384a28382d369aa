/*
 * Lets members with role 1, 2, 6 or 7 create a class. The first request fills the category
 * drop-down from GetAllClassCategory, and the create button checks the name and position lengths
 * before calling ClassCreate with the chosen category ID. Each check writes its own notice label,
 * and the reset button clears the inputs and every notice. Errors in loading or handling go to
 * AdminError.aspx, and users whose role is not in the list go to Home.aspx.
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
public class ClassCreate : System.Web.UI.Page
{
    private Class _class = new Class();
    private ClassCategory _classCategory = new ClassCategory();
    private string _notice;

    protected HtmlForm form1;
    protected DropDownList ddlClassCategory;
    protected TextBox txtClassNameCreate;
    protected Label lblClassNameNotice;
    protected TextBox txtClassPositionCreate;
    protected Label lblClassPositionNotice;
    protected Button btClassCreate;
    protected Button btClassReset;
    protected Label lblNoticeClassCreate;

	protected void Page_Load(object sender, System.EventArgs e)
	{
        // The role check looks for "role," inside "1,2,6,7,": role "6" matches "6,", but role "5"
        // does not.
        if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
        {
            try
            {
                // Binding only on the first request leaves the selected category in place when a
                // button posts back.
                if (!IsPostBack)
                {
                    loadClassCategory();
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

    public void loadClassCategory()
    {
        try
        {
            DataTable dt = _classCategory.GetAllClassCategory();

            ddlClassCategory.DataSource = dt;
            // The visible text is the category name, and the posted value is its ID, which is what
            // ClassCreate receives.
            ddlClassCategory.DataTextField = "ClassCategoryName";
            ddlClassCategory.DataValueField = "ClassCategoryID";            
            ddlClassCategory.DataBind();
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            Response.Redirect("AdminError.aspx");
        }
    }

	protected void btClassCreate_Click(object sender, System.EventArgs e)
	{
        try
        {            
            // Cleared on each click so that a message from an earlier click is not shown again.
            _notice = "";

            // A name is required and may hold 1 to 50 characters. The method stops at the first
            // failing check, so the position notice stays hidden while the name is wrong.
            if (txtClassNameCreate.Text == "" || txtClassNameCreate.Text.Length > 50)
            {
                lblClassNameNotice.Visible = true;
                lblClassNameNotice.Text = "Tên lớp không được để trống và không quá 50 ký tự";
                return;
            }

            else
            {
                lblClassNameNotice.Visible = false;
                lblClassNameNotice.Text = "";
            }

            // Position may be empty but must not be longer than 150 characters.
            if (txtClassPositionCreate.Text.Length > 150)
            {
                lblClassPositionNotice.Visible = true;
                lblClassPositionNotice.Text = "Vị trí lớp không quá 150 ký tự";
                return;
            }

            else
            {
                lblClassPositionNotice.Visible = false;
                lblClassPositionNotice.Text = "";
            }

            bool checkCreate = _class.ClassCreate(ddlClassCategory.SelectedValue,txtClassNameCreate.Text,txtClassPositionCreate.Text);

            // On success the inputs are cleared for the next class; on a false result they keep
            // their text so the user can retry.
            if (checkCreate)
            {
                txtClassNameCreate.Text = "";
                txtClassPositionCreate.Text = "";
                _notice = "Đã tạo lớp thành công.";
            }

            else
            {
                _notice = "Có lỗi hệ thống trong khi tạo lớp.";
            }

            lblNoticeClassCreate.Visible = true;
            lblNoticeClassCreate.Text = _notice;
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            Response.Redirect("AdminError.aspx");
        }
	}

	protected void btClassReset_Click(object sender, System.EventArgs e)
	{
        try
        {
            txtClassNameCreate.Text = "";
            txtClassPositionCreate.Text = "";
            lblClassNameNotice.Visible = false;
            lblClassNameNotice.Text = "";
            lblClassPositionNotice.Visible = false;
            lblClassPositionNotice.Text = "";
            lblNoticeClassCreate.Visible = false;
            lblNoticeClassCreate.Text = "";
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            Response.Redirect("AdminError.aspx");
        }
	}
}
}
