/*
 * Lets an authorized back-office user view and edit one teacher, chosen by the hidTeacherID query
 * value. Page_Load checks the session role, then on the first request binds the class list and
 * fills the form from the teacher's stored details. Saving validates the login name and an
 * optional avatar, resizes the image into the avatar folder, and reports Teacher.UpdateTeacher's
 * result code. Failures in any handler redirect to AdminError.aspx.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using ralvenia.AppCode;

namespace ralvenia.backend
{
    public partial class TeacherEdit : System.Web.UI.Page
    {
        protected Teacher _teacher = new Teacher();
        protected General _general = new General();
        private ThumbnailClass _thumbnailClass = new ThumbnailClass();
        private Class _class = new Class();
        /// <summary>
        /// Row from GetTeacherDetails used to fill the form; like every page field it is rebuilt on
        /// each request.
        /// </summary>
        protected DataRow _dtrTeacher;
        protected string _teacherID = "";
        /// <summary>
        /// Current avatar file name; on postbacks it is restored from the hidImageTeacher hidden
        /// field, because page fields do not survive between requests.
        /// </summary>
        protected string _teacherAvatar = "";
        protected int _teacherClassID;
        protected string _teacherClassCategory;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Role 2 is found as 2, in the comma-terminated list, while role 5, accepted on
            // AdminError.aspx, is turned away here.
            if (Session["memberID"].ToString() != "" &&
                "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    if (Request.QueryString["hidTeacherID"] != null && Request.QueryString["hidNamePage"] != null)
                    {
                        _teacherID = Request.QueryString["hidTeacherID"].ToString();
                        hidNamePage.Value = Request.QueryString["hidNamePage"].ToString();
                        //check exist class id
                        if (Request.QueryString["hidClassID"] != null && Request.QueryString["hidClassName"] != null)
                        {
                            hidClassID.Value = Request.QueryString["hidClassID"].ToString();
                            hidClassName.Value = Request.QueryString["hidClassName"].ToString();
                        }

                        // Form fields are filled only on the first request, so values typed before
                        // a postback are not overwritten by stored ones.
                        if (!IsPostBack)
                        {
                            // The class list is bound first, so the teacher's ClassID is selected
                            // among loaded items; a ClassID missing from that list makes the
                            // selection throw, and the catch redirects to AdminError.aspx.
                            loadClassList();
                            loadTeacherInformation(_teacherID);
                        }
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
        /// Load teacher information by input teacher ID
        /// </summary>
        /// <param name="teacherID">Input teacher ID</param>
        private void loadTeacherInformation(string teacherID)
        {
            _dtrTeacher = _teacher.GetTeacherDetails(teacherID);
            txtMemberName.Text = _dtrTeacher["MemberName"].ToString();
            txtFullname.Text = _dtrTeacher["FullName"].ToString();
            ddlSex.SelectedValue = _dtrTeacher["Sex"].ToString();
            txtBirthday.Text = _dtrTeacher["Birthday"].ToString();
            txtAddress.Text = _dtrTeacher["Address"].ToString();
            txtEmail.Text = _dtrTeacher["Email"].ToString();
            txtClassCategory.Text = _dtrTeacher["ClassCategoryName"].ToString();
            txtPhone.Text = _dtrTeacher["Phone"].ToString();
            ddlTeacherClass.SelectedValue = _dtrTeacher["ClassID"].ToString();
            // The avatar name goes to the hidden field for later postbacks and to the field used
            // for the image URL; an empty name shows the default icon.
            hidImageTeacher.Value = _teacherAvatar = _dtrTeacher["Avatar"].ToString();
            imgTeacher.ImageUrl = "../images/avatar/teacher_parents/" + (_teacherAvatar == "" ? "icon-avatar.png" : _teacherAvatar);
            // The stored visibility is lowercased before selection, so a value printed as True is
            // matched as true against the list's item values.
            ddlTeacherVisible.SelectedValue = _dtrTeacher["MemberVisible"].ToString().ToLower();
        }

       /// <summary>
       /// Load class list
       /// </summary>
        private void loadClassList()
        {
            DataTable dt = _class.GetClassList("0");
            ddlTeacherClass.DataSource = dt;
            ddlTeacherClass.DataTextField = "ClassName";
            ddlTeacherClass.DataValueField = "ClassID";
            ddlTeacherClass.DataBind();
        }

        protected void btnTeachertEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (Request.QueryString["hidTeacherID"] != null)
                {
                    _teacherID = Request.QueryString["hidTeacherID"].ToString();
                    // The avatar comes from the hidden field because this postback does not run
                    // loadTeacherInformation. It is then passed on as the file to replace, or kept
                    // unchanged when no new file is sent.
                    _teacherAvatar = hidImageTeacher.Value;
                    //check exist class id
                    if (Request.QueryString["hidClassID"] != null && Request.QueryString["hidClassName"] != null)
                    {
                        hidClassID.Value = Request.QueryString["hidClassID"].ToString();
                        hidClassName.Value = Request.QueryString["hidClassName"].ToString();
                    }

                    // Only the login name is required; the other text fields are trimmed and sent
                    // as they are, even when empty.
                    if (txtMemberName.Text.Trim() == "")
                    {
                        lblTeacherEditNotice.Visible = true;
                        lblTeacherEditNotice.Text = "Tên đăng nhập không được để trống.";
                        return;
                    }
                    // Default base name for an uploaded avatar, full name plus teacher ID;
                    // whatever name the upload helper returns is what gets stored.
                    string avatarName = txtFullname.Text.Trim() + "-" + _teacherID;

                    if (fulTeacherAvatar.FileName != "" && fulTeacherAvatar.FileName != null)
                    {
                        //Check size image < 6MB
                        if ((fulTeacherAvatar.FileBytes.Count()) / 1024 > 6144)
                        {
                            lblTeacherEditNotice.Visible = true;
                            lblTeacherEditNotice.Text = "Dung lượng hình ảnh phải dưới 6MB.";
                            return;
                        }
                        //Check file with format is image (jpg,jpeg,gif,png,bmp,tiff)
                        avatarName = _thumbnailClass.UploadResizedImage(fulTeacherAvatar, Request.PhysicalApplicationPath + "images/avatar/teacher_parents/", avatarName, 128, 128, _teacherAvatar);
                        if (avatarName == "")
                        {
                            lblTeacherEditNotice.Visible = true;
                            lblTeacherEditNotice.Text = "Hình của giáo viên mới không thể upload được. File hình chỉ hỗ trợ những file: jpg, jpeg, gif, png, bmp, tiff";
                            return;
                        }
                    }
                    else
                    {
                        // With no new file, the previous avatar name is saved unchanged.
                        avatarName = _teacherAvatar;
                    }

                    // Result 1 means saved, 2627 gets the duplicate login name notice, and any
                    // other value gets the general system error notice.
                    int _result = _teacher.UpdateTeacher(txtMemberName.Text.Trim(), _teacherID,
                                                txtFullname.Text.Trim(), ddlSex.SelectedValue, txtBirthday.Text.Trim(),
                                                txtAddress.Text.Trim(), txtEmail.Text.Trim(), txtPhone.Text.Trim(),
                                                avatarName, ddlTeacherVisible.SelectedValue, ddlTeacherClass.SelectedValue);
                    if (_result == 1)
                    {
                        lblTeacherEditNotice.Visible = true;
                        lblTeacherEditNotice.Text = "Thông tin của giáo viên đã được cập nhật.";
                        hidImageTeacher.Value = _teacherAvatar = avatarName;//keep latest avatar
                        // The tick count makes each URL distinct, so the browser loads the new
                        // image even when the file name is unchanged.
                        imgTeacher.ImageUrl = "../images/avatar/teacher_parents/" + (avatarName == "" ? "icon-avatar.png" : avatarName) + "?" + DateTime.Now.Ticks;
                    }
                    else if (_result == 2627)
                    {
                        lblTeacherEditNotice.Visible = true;
                        lblTeacherEditNotice.Text = "Tên đăng nhập này đã có. Xin vui lòng đổi tên khác.";
                    }
                    else
                    {
                        lblTeacherEditNotice.Visible = true;
                        lblTeacherEditNotice.Text = "Có lỗi hệ thống không thể cập nhật được.";
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }

        protected void btnCancle_Click(object sender, EventArgs e)
        {
            try
            {
                if (Request.QueryString["hidTeacherID"] != null)
                {
                    _teacherID = Request.QueryString["hidTeacherID"].ToString();
                    // Rebinding the list before reloading lets the stored ClassID be reselected,
                    // discarding unsaved edits.
                    loadClassList();
                    loadTeacherInformation(_teacherID);
                    lblTeacherEditNotice.Visible = false;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }

        /// <summary>
        /// Reset default pass for teacher
        /// </summary>
        protected void btnResetDefaultPass_Click(object sender, EventArgs e)
        {
            try
            {
                if (Request.QueryString["hidTeacherID"] != null)
                {
                    _teacherID = Request.QueryString["hidTeacherID"].ToString();
                    // The notice names the teacher using the full name currently in the form box.
                    _teacher.ResetDefaultPass(_teacherID);
                    lblTeacherEditNotice.Visible = true;
                    lblTeacherEditNotice.Text = "Mật khẩu của giáo viên " + txtFullname.Text.Trim() + " đã được đổi thành là ralvenia";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }
    }
}
