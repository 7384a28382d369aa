/*
 * Code-behind for the administrator profile page, which shows the signed-in administrator's
 * details and saves edits. Page_Load lets through only sessions with a member ID and one of the
 * roles 1, 2, 5, 6 or 7, handles logout, and fills the form on the first request.
 * loadAdminInformation also copies the stored avatar name into the session. btnEdit_Click later
 * reads that name as the old file to hand to the uploader and as the value kept when no new image
 * is sent. Errors send the user to AdminError.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Diagnostics;
using ralvenia.AppCode;
using CKEditor.NET;
using System.IO;
using System.Security.Cryptography;

namespace ralvenia.backend
{
    public class AdminPage : System.Web.UI.Page
    {
        protected Member _admin = new Member();
        protected General _general = new General();
        private ThumbnailClass _thumbnailClass = new ThumbnailClass();
        /// <summary>
        /// Row from the last loadAdminInformation call; it is set only on that path.
        /// </summary>
        protected System.Data.DataRow _dtrAdmin;
        /// <summary>
        /// Filled from the session on each load; btnEdit_Click reads the session again before using
        /// it.
        /// </summary>
        private string _memberID = "";

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Image imgAdmin;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.TextBox txtMemberName;
        protected System.Web.UI.WebControls.TextBox txtRoleName;
        protected System.Web.UI.WebControls.FileUpload fulAvatar;
        protected System.Web.UI.WebControls.TextBox txtFullname;
        protected System.Web.UI.WebControls.TextBox txtCurrentPassword;
        protected System.Web.UI.WebControls.DropDownList ddlSex;
        protected System.Web.UI.WebControls.TextBox txtBirthday;
        protected System.Web.UI.WebControls.TextBox txtNewPassword;
        protected System.Web.UI.WebControls.TextBox txtPhone;
        protected System.Web.UI.WebControls.TextBox txtConfirmNewPassword;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.TextBox txtCareer;
        protected System.Web.UI.WebControls.TextBox txtAddress;
        protected System.Web.UI.WebControls.Button btnEdit;
        protected System.Web.UI.WebControls.Button btnCancle;
        protected System.Web.UI.WebControls.Label lblNotice;

        #region Protected Control
        protected void Page_Load(object sender, EventArgs e)
        {
            // Session["memberID"] and Session["role"] must exist, because ToString is called on
            // them directly; logout sets them to "" rather than removing them.
            _memberID = Session["memberID"].ToString();
            // A comma is appended to the role before searching the list, so "2" matches "2," while
            // "12" finds no "12," and is rejected; role "3" is rejected too.
            if ((_memberID != "") && ("1,2,5,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)) //PT Administrator - đã đăng nhập
            {
                // Logout clears four session keys and redirects home; Response.Redirect ends the
                // request, so the form is not loaded.
                if (Request.QueryString["Process"] != null && Request.QueryString["Process"].ToString() == "Logout")
                {
                    Session["username"] = "";
                    Session["role"] = "";
                    Session["memberID"] = "";
                    Session["avatar"] = "";
                    Response.Redirect("../module/Home.aspx");
                }
                try
                {
                    // Loads only on the first request, so postbacks keep the values the user
                    // typed.
                    if (!IsPostBack)
                    {
                        loadAdminInformation(_memberID);
                    }
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                    Response.Redirect("AdminError.aspx");
                }
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }

        /// <summary>
        /// Throws if GetAdminDetails yields no row; Page_Load catches that and redirects. The
        /// stored Sex value must be one the drop-down holds.
        /// </summary>
        private void loadAdminInformation(string memberID)
        {
            _dtrAdmin = _admin.GetAdminDetails(memberID);

            txtMemberName.Text = _dtrAdmin["MemberName"].ToString();
            txtFullname.Text = _dtrAdmin["FullName"].ToString();
            ddlSex.SelectedValue = _dtrAdmin["Sex"].ToString();
            txtBirthday.Text = _dtrAdmin["Birthday"].ToString();
            txtAddress.Text = _dtrAdmin["Address"].ToString();
            txtEmail.Text = _dtrAdmin["Email"].ToString();
            txtPhone.Text = _dtrAdmin["Phone"].ToString();
            txtCareer.Text = _dtrAdmin["Career"].ToString();
            // Kept in the session so later postbacks know the current avatar file without
            // reloading the row.
            Session["avatar"] = _dtrAdmin["Avatar"].ToString();
            txtRoleName.Text = _dtrAdmin["RoleName"].ToString();

            // An empty avatar name falls back to icon-avatar.png in the same folder.
            imgAdmin.ImageUrl = "../images/avatar/teacher_parents/" + (Session["avatar"].ToString() == "" ? "icon-avatar.png" : Session["avatar"].ToString());
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure shows its message and stops. The
        /// member name must be present, and the current password must be given and confirmed by
        /// CheckPass. If a new password is typed, it needs at least 4 characters after trimming and
        /// must equal the confirmation. An empty new password is still passed to UpdateAdmin.
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtMemberName.Text.Trim() == "")
                {
                    lblNotice.Visible = true;
                    lblNotice.Text = "Tên đăng nhập không được để trống.";
                    return;
                }
                if (txtCurrentPassword.Text.Trim() != "")
                {
                    _memberID = Session["memberID"].ToString();
                    bool blnCheckPass = _admin.CheckPass(_memberID, txtCurrentPassword.Text.Trim());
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

                    //Tạo file hình theo họ tên + "-" + MemberID
                    string strFileName = txtFullname.Text.Trim() + "-" + _memberID;

                    // A new upload is resized to 128 by 128 and saved under
                    // images/avatar/teacher_parents with the name built above, and the current
                    // avatar name from the session goes along. An empty return means the upload
                    // was refused and nothing is saved.
                    if (fulAvatar.FileName != "" && fulAvatar.FileName != null)
                    {
                        strFileName = _thumbnailClass.UploadResizedImage(fulAvatar, this.Request.PhysicalApplicationPath + "images/avatar/teacher_parents/", strFileName, 128, 128, Session["avatar"].ToString());
                        if (strFileName == "")
                        {
                            lblNotice.Visible = true;
                            lblNotice.Text = "Hình của bạn không thể upload được. File hình chỉ hỗ trợ những file: jpg, jpeg, gif, png, bmp, tiff";
                            return;
                        }
                    }
                    else
                    {
                        //Nếu không upload lên ảnh mới thì lấy ảnh lưu trong session
                        strFileName = Session["avatar"].ToString();
                    }

                    //Hiện tại, bắt đầu update Admin
                    int intResult = _admin.UpdateAdmin(_memberID, txtMemberName.Text.Trim(), txtFullname.Text.Trim(), ddlSex.SelectedValue, txtBirthday.Text.Trim(), txtAddress.Text.Trim(), txtEmail.Text.Trim(), txtPhone.Text.Trim(), txtNewPassword.Text.Trim(), txtCareer.Text.Trim(), strFileName);
                    // Result 1 is success. 2627 is the SQL Server error number for a unique key
                    // violation, here a member name already taken. Any other result is shown as a
                    // system error.
                    if (intResult == 1) //OK. Thành công
                    {
                        lblNotice.Visible = true;
                        lblNotice.Text = "Thông tin của bạn đã được cập nhật.";
                        //Cập nhật lại tên file avatar để cập nhật trang
                        Session["avatar"] = strFileName;
                        // The image and the session change only on success, so a failed save keeps
                        // showing the old avatar.
                        imgAdmin.ImageUrl = "../images/avatar/teacher_parents/" + strFileName;
                    }
                    else if (intResult == 2627) //Trùng tên đăng nhập
                    {
                        lblNotice.Visible = true;
                        lblNotice.Text = "Tên đăng nhập này đã có. Xin vui lòng đổi tên khác.";
                    }
                    else //Có lỗi hệ thống, không thể cập nhật được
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
                // Any exception, including one from the upload or the update, sends the user to
                // AdminError.aspx.
                Debug.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }

        /// <summary>
        /// Reloads the stored values over the form and hides the notice, which discards unsaved
        /// edits.
        /// </summary>
        protected void btnCancle_Click(object sender, EventArgs e)
        {
            try
            {
                loadAdminInformation(Session["memberID"].ToString());
                lblNotice.Visible = false;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }
        #endregion
    }
}
