/*
 * Admin form that creates a teacher and can also store a resized avatar. On first load the class
 * dropdown is filled with all classes. The create button checks the login name and the picture
 * size, then calls Teacher.CreateTeacher. Only when that returns a positive ID does it upload the
 * picture under a name built from the full name and that ID, and save the name with UpdateAvatar.
 * The code CreateTeacher returns picks the notice: above 0 means success, -99 means the login name
 * is taken, and anything else means a system error.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ralvenia.AppCode;
namespace ralvenia.backend
{
    public partial class TeacherCreate : System.Web.UI.Page
    {
        Member mem = new Member();
        protected Teacher _teacher = new Teacher();
        protected AppCode.General _general = new AppCode.General();
        /// <summary>
        /// Writes the uploaded file as a 128 by 128 image on disk. An empty returned name is
        /// treated as a failed upload.
        /// </summary>
        private ThumbnailClass _thumbnailClass = new ThumbnailClass();
        private Class _class = new Class();
        protected System.Data.DataRow _dtrTeacher;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    if (!IsPostBack)
                    {
                        loadClassList();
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
        protected void btnTeachertCreate_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the login name is required here; the other fields go to CreateTeacher as
                // trimmed text, possibly empty.
                if (txtMemberName.Text.Trim() == "")
                {
                    lblTeacherNotice.Visible = true;
                    lblTeacherNotice.Text = "Tên đăng nhập không được để trống.";
                    return;
                }

                //Kiểm tra dung lượng file hình Teacher
                if (fulTeacherAvatar.FileName != "" || fulTeacherAvatar.FileName == null)
                {
                    // The division is integer division. 6,292,479 bytes give 6144 KB and pass,
                    // while 6,292,480 bytes give 6145 and are rejected, so the cap is 6144 × 1024
                    // bytes plus less than 1 KB.
                    if (fulTeacherAvatar.FileBytes.Count() / 1024 > 6144)
                    {
                        lblTeacherNotice.Visible = true;
                        lblTeacherNotice.Text = "Dung lượng hình ảnh phải dưới 6MB.";
                        return;
                    }
                }

                //Insert
                int _TeacherID = _teacher.CreateTeacher(txtMemberName.Text.Trim(), txtFullname.Text.Trim(), ddlSex.SelectedValue, txtBirthday.Text.Trim(), txtAddress.Text.Trim(), txtEmail.Text.Trim(), txtPhone.Text.Trim(), ddlTeacherClass.SelectedValue);
                // The file name needs the new ID, so the upload waits until after the insert. A
                // failed upload leaves the teacher saved with no avatar.
                if (_TeacherID > 0)
                {
                    if (fulTeacherAvatar.FileName != "" && fulTeacherAvatar.FileName != null)
                    {
                        // For example, full name "A/B" and ID 12 give "A_B-12".
                        string _avatar = ToFileName(txtFullname.Text.Trim() + "-" + _TeacherID);

                        // The last argument is empty because a new teacher has no earlier avatar;
                        // ChangeAvatar passes the current stored name in that position.
                        _avatar = _thumbnailClass.UploadResizedImage(fulTeacherAvatar, Request.PhysicalApplicationPath + "images/avatar/teacher_parents/", _avatar, 128, 128, "");
                        if (_avatar == "")
                        {
                            lblTeacherNotice.Visible = true;
                            lblTeacherNotice.Text = "Thông tin giáo viên mới đã được tạo nhưng hình của giáo viên không thể upload được. File hình chỉ hỗ trợ những file: jpg, jpeg, gif, png, bmp, tiff";
                        }
                        else
                        {
                            _teacher.UpdateAvatar(_TeacherID, _avatar);
                            lblTeacherNotice.Visible = true;
                            lblTeacherNotice.Text = "Thông tin của giáo viên mới đã được nhập vào hệ thống";
                        }
                    }
                    else
                    {
                        lblTeacherNotice.Visible = true;
                        lblTeacherNotice.Text = "Thông tin của giáo viên mới đã được nhập vào hệ thống";
                    }
                    // The form is cleared after any successful insert, including one whose picture
                    // failed, so the notice is the only sign of that failure.
                    resetTeacherCreate();
                }
                else if (_TeacherID == -99)
                {
                    // -99 is the code CreateTeacher returns for a login name already in use, as
                    // the notice shown here says.
                    lblTeacherNotice.Visible = true;
                    lblTeacherNotice.Text = "Tên Đăng Nhập này đã được sử dụng.\nXin vui lòng đổi Tên Đăng Nhập khác.";
                }
                else
                {
                    lblTeacherNotice.Visible = true;
                    lblTeacherNotice.Text = "Có lỗi hệ thống không thể cập nhật được.";
                }


            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }
        /// <summary>
        /// Reset for Teacher
        /// </summary>
        private void resetTeacherCreate()
        {
            txtAddress.Text = "";
            txtBirthday.Text = "";
            txtEmail.Text = "";
            txtFullname.Text = "";
            txtMemberName.Text = "";
            txtPhone.Text = "";
            // Index 0 returns each dropdown to its first item.
            ddlSex.SelectedIndex = 0;
            ddlTeacherClass.SelectedIndex = 0;
        }
        protected void btnCancle_Click(object sender, EventArgs e)
        {
            try
            {
                resetTeacherCreate();
                lblTeacherNotice.Visible = false;

            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }
        /// <summary>
        /// Binds every class, using filter "0", with ClassName shown and ClassID as the value
        /// passed to CreateTeacher. No placeholder is added, so the first class starts out
        /// selected.
        /// </summary>
        private void loadClassList()
        {
            System.Data.DataTable classList = _class.GetClassList("0");
            ddlTeacherClass.DataSource = classList;
            ddlTeacherClass.DataTextField = "ClassName";
            ddlTeacherClass.DataValueField = "ClassID";
            ddlTeacherClass.DataBind();
        }

        /// <summary>
        /// Each character listed by Path.GetInvalidFileNameChars becomes '_'. Every other
        /// character, including spaces and accented letters, is kept.
        /// </summary>
        private static string ToFileName(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name;
        }


    }
}
