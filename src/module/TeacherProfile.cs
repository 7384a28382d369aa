/*
 * Code-behind for the teacher profile page, open only to sessions with a member ID and role "3".
 * The first request fills the form through loadTeacherInformation. btnChangeProfile_Click checks
 * the current password, validates an optional new password, saves through UpdateTeacher and
 * reloads the form. btnCancle_Click reloads the stored values. Failures redirect to Home.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using ralvenia.AppCode;

namespace ralvenia.module
{
    public partial class TeacherProfile : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Image imgTeacher;
        protected System.Web.UI.WebControls.TextBox txtFullname;
        protected System.Web.UI.WebControls.TextBox txtMemberName;
        protected System.Web.UI.WebControls.TextBox txtCurrentPassword;
        protected System.Web.UI.WebControls.TextBox txtNewPassword;
        protected System.Web.UI.WebControls.TextBox txtConfirmNewPassword;
        protected System.Web.UI.WebControls.DropDownList ddlSex;
        protected System.Web.UI.WebControls.TextBox txtBirthday;
        protected System.Web.UI.WebControls.TextBox txtAddress;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.TextBox txtPhone;
        protected System.Web.UI.WebControls.TextBox txtClass;
        protected System.Web.UI.WebControls.Button btnCancle;
        protected System.Web.UI.WebControls.Button btnChangeProfile;
        protected System.Web.UI.WebControls.Label lblNotice;

        protected Teacher _teacher = new Teacher();
        protected General _general = new General();
        private Class _class = new Class();
        /// <summary>
        /// Row from the last loadTeacherInformation call.
        /// </summary>
        protected System.Data.DataRow _dtrTeacher;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must exist, because ToString is called on them; any role other
            // than exactly "3" is sent home.
            if ((Session["memberID"].ToString() != "") && (Session["role"].ToString() == "3")) //Nếu đã đăng nhập và Role là 3
            {
                // Only the first request loads, so a postback keeps the typed values for the click
                // handlers.
                if (!IsPostBack)
                {
                    try
                    {
                        loadTeacherInformation(Session["memberID"].ToString());
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        Response.Redirect("../module/Home.aspx");
                    }
                }
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }

            // Runs for every request that passes the role check, postbacks included;
            // TeachingDetails sets the same key to "4".
            Session["Common_articleTypeID"] = "1";
        }

        private void loadTeacherInformation(string memberID)
        {
            try
            {
                // Any failure here, such as no row for the member, is caught locally and redirects
                // home.
                _dtrTeacher = _teacher.GetTeacherDetails(memberID);

                txtMemberName.Text = _dtrTeacher["MemberName"].ToString();
                txtFullname.Text = _dtrTeacher["FullName"].ToString();
                // Any stored Sex other than "1" is mapped to "0", so only those two values reach
                // the drop-down.
                ddlSex.SelectedValue = (_dtrTeacher["Sex"].ToString() == "1") ? "1" : "0";
                txtBirthday.Text = _dtrTeacher["Birthday"].ToString();
                txtAddress.Text = _dtrTeacher["Address"].ToString();
                txtEmail.Text = _dtrTeacher["Email"].ToString();
                txtPhone.Text = _dtrTeacher["Phone"].ToString();
                // Joins class and category; class "6A" in category "6" shows "6A, Khối 6".
                txtClass.Text = _dtrTeacher["ClassName"].ToString() + ", Khối " + _dtrTeacher["ClassCategoryName"].ToString();

                // An empty avatar name falls back to icon-avatar.png.
                imgTeacher.ImageUrl = "../images/avatar/teacher_parents/" + (_dtrTeacher["Avatar"].ToString() == "" ? "icon-avatar.png" : _dtrTeacher["Avatar"].ToString());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
        }

        /// <summary>
        /// Applies the same password rules as the admin page: the current password is required and
        /// checked, and a new password is optional but needs at least 4 characters and must match
        /// the confirmation. Only sex, birthday, address, email, phone and the new password go to
        /// UpdateTeacher, so edits to the full name and member name boxes are not saved here.
        /// </summary>
        protected void btnChangeProfile_Click(object sender, EventArgs e)
        {
            try
            {
                string memberID = Session["memberID"].ToString();
                if (txtCurrentPassword.Text.Trim() != "")
                {
                    bool blnCheckPass = _teacher.CheckPass(memberID, txtCurrentPassword.Text.Trim());
                    if (!blnCheckPass)
                    {
                        lblNotice.Visible = true;
                        lblNotice.Text = "Cột mật khẩu hiện tại không chính xác.";
                        return;
                    }
                    if (txtNewPassword.Text.Trim() != "")
                    {
                        if (txtNewPassword.Text.Trim().Length < 4) //Tối thiểu 4 ký tự
                        {
                            lblNotice.Visible = true;
                            lblNotice.Text = "Mật khẩu mới phải có ít nhất là 4 ký tự.";
                            return;
                        }
                        if (txtNewPassword.Text.Trim() != txtConfirmNewPassword.Text.Trim())
                        {
                            lblNotice.Visible = true;
                            lblNotice.Text = "Mật khẩu mới và Xác nhận mật khẩu không giống nhau.";
                            return;
                        }
                    }

                    //Hiện tại, bắt đầu update Teacher
                    bool blnIntResult = _teacher.UpdateTeacher(memberID, ddlSex.SelectedValue, txtBirthday.Text.Trim(), txtAddress.Text.Trim(), txtEmail.Text.Trim(), txtPhone.Text.Trim(), txtNewPassword.Text.Trim());
                    if (blnIntResult) //OK. Thành công
                    {
                        lblNotice.Visible = true;
                        lblNotice.Text = "Thông tin của bạn đã được cập nhật.";
                        // Reloading puts the stored values back in the form after the save.
                        loadTeacherInformation(memberID);
                    }
                    else
                    {
                        lblNotice.Visible = true;
                        lblNotice.Text = "Có lỗi hệ thống không thể cập nhật được.";
                    }
                }
                else
                {
                    lblNotice.Visible = true;
                    lblNotice.Text = "Phải nhập mật khẩu hiện tại để cập nhật thông tin.";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
        }

        /// <summary>
        /// Reloads the stored values and hides the notice, discarding unsaved edits.
        /// </summary>
        protected void btnCancle_Click(object sender, EventArgs e)
        {
            try
            {
                loadTeacherInformation(Session["memberID"].ToString());
                lblNotice.Visible = false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
        }

    }
}
