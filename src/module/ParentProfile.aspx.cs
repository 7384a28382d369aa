/*
 * Lets a signed-in parent, session role 4, view and update their own profile. The form is filled
 * from Parent.GetMemberDetails on the first request and again after a save or cancel. Saving
 * requires the current password to pass Parent.CheckPass and validates any new password. It then
 * sends the editable fields to Parent.UpdateParent and shows the outcome in lblNotice. Errors
 * redirect to the home page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using ralvenia.AppCode;

namespace ralvenia.module
{
    public partial class ParentProfile : System.Web.UI.Page
    {
        protected Parent _parent = new Parent();
        protected General _general = new General();
        /// <summary>
        /// Details row for the signed-in parent, reloaded each time the form is filled.
        /// </summary>
        protected DataRow _dtrParent;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && Session["role"].ToString() == "4")
            {
                // Filling only on the first request keeps what the parent typed when a button
                // posts back.
                if (!IsPostBack)
                {
                    try
                    {
                        loadParentInformation(Session["memberID"].ToString());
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
            //set css
            Session["Common_articleTypeID"] = "1";
        }

        /// <summary>
        /// Load parent information by input parent ID
        /// </summary>
        /// <param name="memberID">Input parent ID</param>
        private void loadParentInformation(string memberID)
        {
            try
            {
                _dtrParent = _parent.GetMemberDetails(memberID);
                // The login name and full name are shown here but are not passed to UpdateParent
                // when saving.
                txtMemberName.Text = _dtrParent["MemberName"].ToString();
                txtFullname.Text = _dtrParent["FullName"].ToString();
                // Any stored value other than 1 selects 0, so only 1 or 0 is ever selected.
                ddlSex.SelectedValue = (_dtrParent["Sex"].ToString() == "1" ? "1" : "0");
                txtBirthday.Text = _dtrParent["Birthday"].ToString();
                txtAddress.Text = _dtrParent["Address"].ToString();
                txtEmail.Text = _dtrParent["Email"].ToString();
                txtPhone.Text = _dtrParent["Phone"].ToString();
                // An empty Avatar column shows the default icon from the same avatar folder.
                imgTeacher.ImageUrl = "../images/avatar/teacher_parents/" + (_dtrParent["Avatar"].ToString() == "" ? "icon-avatar.png" : _dtrParent["Avatar"].ToString());
                txtCareer.Text = _dtrParent["Career"].ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
        }
        protected void btnChangeProfile_Click(object sender, EventArgs e)
        {
            try
            {
                //Have to input current password
                if (txtCurrentPassword.Text.Trim() != "")
                {
                    string parentID = Session["memberID"].ToString();
                    // The trimmed current password is checked for this member; false stops the
                    // save before anything is written.
                    bool result = _parent.CheckPass(parentID, txtCurrentPassword.Text.Trim());
                    //Current password not right
                    if (false == result)
                    {
                        lblNotice.Visible = true;
                        lblNotice.Text = "Cột mật khẩu hiện tại không chính xác.";
                        return;
                    }
                    else
                    {
                        //Check new password
                        if (txtNewPassword.Text.Trim() != "")
                        {
                            if (txtNewPassword.Text.Trim().Length < 4)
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
                    }
                    //Update parent information
                    bool _result = _parent.UpdateParent(parentID, ddlSex.SelectedValue,
                                                txtBirthday.Text.Trim(), txtAddress.Text.Trim(),
                                                txtEmail.Text.Trim(), txtPhone.Text.Trim(),
                                                txtCareer.Text.Trim(), txtNewPassword.Text.Trim());
                    if (_result == true)
                    {
                        lblNotice.Visible = true;
                        lblNotice.Text = "Thông tin của bạn đã được cập nhật.";
                        // Reloading shows the values as stored after the update.
                        loadParentInformation(parentID);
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
        protected void btnCancle_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancel reloads stored values over any unsaved edits and hides the notice.
                loadParentInformation(Session["memberID"].ToString());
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
