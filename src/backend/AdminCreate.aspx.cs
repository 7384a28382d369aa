/*
 * Lets a signed-in member with role 1 or 2 create an admin account. On the first load Page_Load
 * fills the role drop-down from Member.GetAdminPermissionList for the caller's own role.
 * btnCreate_Click passes the trimmed form values to Member.CreateAdmin and turns its integer
 * result into a message in lblNotice.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using ralvenia.AppCode;


namespace ralvenia.backend
{
    public partial class AdminCreate : System.Web.UI.Page
    {
        protected Member _admin = new Member();
        protected General _general = new General(); 

        protected void Page_Load(object sender, EventArgs e)
        {
            // Appending "," and searching in "1,2," accepts role "1" (found at 0) and role "2"
            // (found at 2), but not "12", because "12," is absent. Both session values are read
            // before the try, so they must already be set.
            if (Session["memberID"].ToString() != "" && "1,2,".IndexOf(Session["role"].ToString() + ",")!=-1)
            {
                try
                {
                    if (!IsPostBack)
                    {
                        loadAdminPermissionList(Session["role"].ToString());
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

        private void loadAdminPermissionList(string roleID)
        {
            DataTable dt = _admin.GetAdminPermissionList(roleID);

            ddlRoleName.DataSource = dt;
            ddlRoleName.DataTextField = "RoleName";
            ddlRoleName.DataValueField = "RoleID";
            ddlRoleName.DataBind();
        }

        protected void btnCreate_Click(object sender, EventArgs e)
        {
            int result = 0;

            try
            {
                // The login name is the only field checked before CreateAdmin is called.
                if (txtMemberName.Text.Trim() == "")
                {
                    lblNotice.Visible = true;
                    lblNotice.Text = "Tên đăng nhập không được để trống.";
                    return;
                }

                result = _admin.CreateAdmin(ddlRoleName.SelectedValue,
                    txtMemberName.Text.Trim(), txtFullname.Text.Trim(), ddlSex.SelectedValue,
                    txtBirthday.Text.Trim(), txtAddress.Text.Trim(), txtEmail.Text.Trim(),
                    txtPhone.Text.Trim(), "ralvenia");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Response.Redirect with its default arguments ends the request, so the result
                // checks below run only after CreateAdmin has returned.
                Response.Redirect("AdminError.aspx");
            }

            // 1 means success, and 2627 (SQL Server's duplicate-key error number) shows the
            // message that the login name is taken; any other value shows the system-error
            // message.
            if (result == 1)
            {
                lblNotice.Visible = true;
                lblNotice.Text = "Admin mới đã được tạo.";
            }
            else if (result == 2627)
            {
                lblNotice.Visible = true;
                lblNotice.Text = "Tên đăng nhập này đã có. Xin vui lòng đổi tên khác.";
            }
            else
            {
                lblNotice.Visible = true;
                lblNotice.Text = "Có lỗi hệ thống không thể cập nhật được.";
            }
        }

        protected void btnCancle_Click(object sender, EventArgs e)
        {
            // Reloading the page with a GET brings it back as a first load, which clears the form.
            Response.Redirect("AdminCreate.aspx");
        }
    }
}
