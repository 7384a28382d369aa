/*
 * Back-office page for adding a parent account. Page_Load sends anyone without a session member
 * ID, or with a role other than 1, 2, 6 or 7, to the home page. The create button validates the
 * login name and avatar size and calls Parent.CreateParent. If a file was chosen, it then saves a
 * 128 by 128 avatar through ThumbnailClass.UploadResizedImage and records its name with
 * Parent.UpdateAvatar, reporting each outcome in lblParentNotice. Unexpected exceptions send the
 * user to AdminError.aspx.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ralvenia.AppCode;

namespace ralvenia.backend
{
    public partial class ParentCreate : System.Web.UI.Page
    {
        private Member mem = new Member();

        protected Parent _parent = new Parent();

        protected General _general = new General();

        private ThumbnailClass _thumbnailClass = new ThumbnailClass();



        protected void Page_Load(object sender, EventArgs e)
        {
            // The role is matched by searching for role + "," in "1,2,6,7,": "2" finds "2,", while
            // "12" looks for "12," and is rejected.
            if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }

        protected DataRow _dtrParent;
        protected void btnParentCreate_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtMemberName.Text.Trim() == "")
                {
                    lblParentNotice.Visible = true;
                    lblParentNotice.Text = "Tên đăng nhập không được để trống.";
                    return;
                }

                if (fulParentAvatar.FileName != "" || fulParentAvatar.FileName == null)
                {
                    // FileBytes.Count() / 1024 is the size in whole kilobytes, and 6144 KB is 6
                    // MB. A 7,000,000-byte file gives 6835 and is refused before any member row is
                    // written.
                    int fulFileSize = fulParentAvatar.FileBytes.Count() / 1024;
                    if (fulFileSize > 6144)
                    {
                        lblParentNotice.Visible = true;
                        lblParentNotice.Text = "Dung lượng hình ảnh phải dưới 6MB.";
                        return;
                    }
                }

                //Chen vào bảng Member
                int mem = _parent.CreateParent(txtMemberName.Text.Trim(), txtFullname.Text.Trim(), ddlSex.SelectedValue,
                                            txtBirthday.Text.Trim(), txtAddress.Text.Trim(), txtEmail.Text.Trim(), txtPhone.Text.Trim(), txtCareer.Text.Trim());

                // A positive value is the new MemberID, -99 means the login name is taken, and
                // anything else is treated as a system error. This local int named mem hides the
                // page's Member field.
                if (mem > 0)
                {
                    //Upload hình
                    if (fulParentAvatar.FileName != "" && fulParentAvatar.FileName != null)
                    {
                        // For "Nguyen Van A" with ID 57 the stored name becomes "nguyen-van-a-57-"
                        // plus a tick count and the extension.
                        string p_avatar = txtFullname.Text.Trim() + "-" + mem;

                        p_avatar = _thumbnailClass.UploadResizedImage(fulParentAvatar, Request.PhysicalApplicationPath + "images/avatar/teacher_parents/", p_avatar, 128, 128, "");

                        // An empty name means the type was unsupported or the upload failed. The
                        // parent row already exists at this point, so only a notice is shown.
                        if (p_avatar == "")
                        {
                            lblParentNotice.Visible = true;
                            lblParentNotice.Text = "Thông tin phụ huynh mới đã được tạo nhưng hình của phụ huynh không thể upload được. File hình chỉ hỗ trợ những file: jpg, jpeg, gif, png, bmp, tiff";
                        }
                        else
                        {
                            _parent.UpdateAvatar(mem, p_avatar);
                            lblParentNotice.Visible = true;
                            lblParentNotice.Text = "Thông tin của phụ huynh mới đã được nhập vào hệ thống";
                        }
                    }
                    else
                    {
                        lblParentNotice.Visible = true;
                        lblParentNotice.Text = "Thông tin của phụ huynh mới đã được nhập vào hệ thống";
                    }
                    // The form is cleared only after a successful insert, so after an error the
                    // entered values stay for correction.
                    resetParentCreate();
                }
                else if (mem == -99)
                {
                    lblParentNotice.Visible = true;
                    lblParentNotice.Text = "Tên Đăng Nhập này đã được sử dụng.\nXin vui lòng đổi Tên Đăng Nhập khác.";
                    return;
                }
                else
                {
                    lblParentNotice.Visible = true;
                    lblParentNotice.Text = "Có lỗi hệ thống không thể cập nhật được.";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }

        }

        /// <summary>
        /// Clears every text box and resets ddlSex to its first item; the file upload control is
        /// not touched.
        /// </summary>
        private void resetParentCreate()
        { 
            txtAddress.Text = "";
            txtBirthday.Text = "";
            txtEmail.Text = "";
            txtFullname.Text = "";
            txtMemberName.Text = "";
            txtPhone.Text = "";
            ddlSex.SelectedIndex = 0;
            txtCareer.Text = "";
        }
        /// <summary>
        /// Clears the form and hides the notice without writing anything.
        /// </summary>
        protected void btnCancle_Click(object sender, EventArgs e)
        {
            try
            {
                resetParentCreate();
                lblParentNotice.Visible = false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }
}
}
