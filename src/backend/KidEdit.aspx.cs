/*
 * Edits one kid's record. The first load, keyed by hidKidID and hidNamePage in the query string,
 * binds the class dropdown and fills the form from Kid.GetKidInformation. After that, hidden
 * fields carry the class, the parent and the current avatar file name across postbacks. Saving
 * optionally uploads a resized avatar and then writes the form through Kid.UpdateKid; cancelling
 * reloads the stored values. Deleting removes the kid, then its avatar file, and returns to the
 * kid list. Each handler reads the kid ID from the query string again, because page fields start
 * fresh on every request.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using ralvenia.AppCode;

namespace ralvenia.backend
{
    public class KidEdit : System.Web.UI.Page
    {
        #region Controls
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected HiddenField hidClassID;
        protected HiddenField hidClassName;
        protected HiddenField hidImageKid;
        protected HiddenField hidParentID;
        protected Image imgKid;
        protected Panel Panel1;
        protected DropDownList ddlKidVisible;
        protected FileUpload fulKidAvatar;
        protected DropDownList ddlClass;
        protected TextBox txtClassPosition;
        protected TextBox txtKidGuadianFullName;
        protected TextBox txtKidLastName;
        protected TextBox txtKidFirstName;
        protected DropDownList ddlKidSex;
        protected TextBox txtKidBirthday;
        protected TextBox txtFatherName;
        protected TextBox txtMotherName;
        protected Button btnKidEdit;
        protected Button btnCancle;
        protected Button btnDelete;
        protected Label lblNoticeKidEdit;
        #endregion


        #region Declarations
        private Class _class = new Class();
        protected Kid _kid = new Kid();
        protected General _general = new General();
        protected ThumbnailClass _thumbnailClass = new ThumbnailClass();

        /// <summary>
        /// These fields are reset on every request, so each handler refills _kidID from the query
        /// string before using it.
        /// </summary>
        protected string _kidID = "";
        protected string _namePage = "";
        protected string _classID = "";
        protected string _className = "";
        protected string _kidAvatar = "";
        protected string _kidFullName = "";

        protected DataRow _dtrKid;
        #endregion


        #region Main Methods
        /// <summary>
        /// Access needs a role in "1,2,6,7,". If hidKidID or hidNamePage is missing, the page loads
        /// nothing.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //Kiểm tra đăng nhập
            if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    //Lấy thông tin qua trang trước
                    if (Request.QueryString["hidKidID"] != null && Request.QueryString["hidNamePage"] != null)
                    {
                        _kidID = Request.QueryString["hidKidID"].ToString();
                        _namePage = Request.QueryString["hidNamePage"].ToString();

                        //nếu để ở button dưới thì sẽ mất thông tin của hidClassID hidClassName
                        if (Request.QueryString["hidClassID"] != null && Request.QueryString["hidClassName"] != null)
                        {
                            hidClassID.Value = Request.QueryString["hidClassID"].ToString();
                            hidClassName.Value = Request.QueryString["hidClassName"].ToString();
                        }
                        if (Request.QueryString["hidParentID"] != null)
                        {
                            hidParentID.Value = Request.QueryString["hidParentID"].ToString();
                        }

                        // The dropdown must be bound before LoadKidInformation sets its
                        // SelectedValue. If a stored ClassID is not among the bound items, setting
                        // it throws, and the user is sent to AdminError.aspx.
                        if (!IsPostBack)
                        {
                            //Load list lớp trong dropdown
                            loadClassList();
                            //Load thông tin bé cần sửa
                            LoadKidInformation(_kidID);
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
        #endregion


        #region LoadInformation
        private void loadClassList()
        {
            // Each returned row supplies ClassName as the item text and ClassID as the item value.
            DataTable dttListClass = _class.GetClassList("0");
            ddlClass.DataSource = dttListClass;
            ddlClass.DataTextField = "ClassName";
            ddlClass.DataValueField = "ClassID";
            ddlClass.DataBind();
        }

        /// <summary>
        /// Fills every form control from the stored row and keeps the avatar file name in
        /// hidImageKid, so a later save can reuse or replace it. It is called on first load and by
        /// the cancel button.
        /// </summary>
        private void LoadKidInformation(string kidID)
        {
            _dtrKid = _kid.GetKidInformation(kidID);
            ddlClass.SelectedValue = _dtrKid["ClassID"].ToString();
            txtClassPosition.Text = _dtrKid["ClassPosition"].ToString();
            txtKidFirstName.Text = _dtrKid["KidFirstName"].ToString();
            txtKidLastName.Text = _dtrKid["KidLastName"].ToString();
            txtKidBirthday.Text = _dtrKid["KidBirthday"].ToString();
            hidImageKid.Value = _kidAvatar = _dtrKid["KidAvatar"].ToString();

            //Load hinh that cua be, neu khong co thi dung hinh mac dinh
            imgKid.ImageUrl = "../images/avatar/kid/" + (_kidAvatar == "" ? "icon-avatar-kid.png" : _kidAvatar);

            txtFatherName.Text = _dtrKid["Father"].ToString();
            txtMotherName.Text = _dtrKid["Mother"].ToString();
            txtKidGuadianFullName.Text = _dtrKid["FullName"].ToString();
            // Any stored sex other than "0" selects "1"; for example, "2" and an empty value both
            // select "1".
            ddlKidSex.SelectedValue = _dtrKid["KidSex"].ToString() == "0" ? "0" : "1";
            // The value is lowercased, so a stored "True" is selected as "true".
            ddlKidVisible.SelectedValue = _dtrKid["KidVisible"].ToString().ToLower();
            _kidFullName = _dtrKid["KidLastName"].ToString() + " " + _dtrKid["KidFirstName"].ToString();
        }
        #endregion


        #region Events
        //Lưu thông tin bé
        protected void btnKidEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (Request.QueryString["hidKidID"] != null)
                {
                    _kidID = Request.QueryString["hidKidID"].ToString();
                    _kidAvatar = hidImageKid.Value;
                    // Base name for a new avatar: last name "X", first name "Y" and ID "42" give
                    // "X-Y-42". It is used only when a new file is uploaded.
                    string _avatar = txtKidLastName.Text.Trim() + "-" + txtKidFirstName.Text.Trim() + "-" + _kidID;
                    //Upload hình
                    if (fulKidAvatar.FileName != "" || fulKidAvatar.FileName == null)
                    {
                        // The size is measured in whole kilobytes. 6,291,456 bytes gives exactly
                        // 6144 and passes; 6,292,480 bytes gives 6145 and is refused with nothing
                        // saved.
                        if (fulKidAvatar.FileBytes.Count() / 1024 > 6144)
                        {
                            lblNoticeKidEdit.Visible = true;
                            lblNoticeKidEdit.Text = "Dung lượng hình ảnh phải dưới 6MB.";
                            return;
                        }

                        // Resizes the image to 128 by 128 into images/avatar/kid/ and also passes
                        // the current avatar name. An empty result means the upload failed, and
                        // the save stops before UpdateKid.
                        _avatar = _thumbnailClass.UploadResizedImage(fulKidAvatar, Request.PhysicalApplicationPath + "images/avatar/kid/", _avatar, 128, 128, _kidAvatar);
                        if (_avatar == "")
                        {
                            lblNoticeKidEdit.Visible = true;
                            lblNoticeKidEdit.Text = "Hình của bé mới không thể upload được. File hình chỉ hỗ trợ những file: jpg, jpeg, gif, png, bmp, tiff";
                            return;
                        }
                    }
                    else
                    {
                        // When no new file is chosen, the record keeps the file name held in
                        // hidImageKid.
                        _avatar = _kidAvatar;
                    }

                    //Cập nhật thông tin bé
                    bool _isSuccess = _kid.UpdateKid
                    (
                        _kidID,
                        txtKidFirstName.Text.Trim(),
                        txtKidLastName.Text.Trim(),
                        ddlKidSex.SelectedValue,
                        txtKidBirthday.Text.Trim(),
                        txtMotherName.Text.Trim(),
                        txtFatherName.Text.Trim(),
                        _avatar,
                        ddlKidVisible.SelectedValue,
                        ddlClass.SelectedValue
                    );

                    // On success, the hidden field and the image take the new avatar name so a
                    // following save keeps it. On failure, they keep the old values.
                    if (_isSuccess)
                    {
                        lblNoticeKidEdit.Visible = true;
                        lblNoticeKidEdit.Text = "Thông tin của bé đã được cập nhật.";

                        hidImageKid.Value = _avatar;
                        imgKid.ImageUrl = "../images/avatar/kid/" + (_avatar == "" ? "icon-avatar-kid.png" : _avatar);

                        //Update tên bé
                        _kidFullName = txtKidLastName.Text.Trim() + " " + txtKidFirstName.Text.Trim();
                    }
                    else
                    {
                        lblNoticeKidEdit.Visible = true;
                        lblNoticeKidEdit.Text = "Có lỗi hệ thống không thể cập nhật được.";
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }

        //Nút hủy thay đổi. Load lại trạng thái cũ của bé
        protected void btnCancle_Click(object sender, EventArgs e)
        {
            try
            {
                if (Request.QueryString["hidKidID"] != null)
                {
                    _kidID = Request.QueryString["hidKidID"].ToString();
                    // Discards unsaved edits by reading the stored row again. The class list is
                    // not rebound, because its items survive in view state.
                    LoadKidInformation(_kidID);
                    lblNoticeKidEdit.Visible = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }

        //Nút xóa thông tin bé
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (Request.QueryString["hidKidID"] != null)
            {
                try
                {
                    _kidID = Request.QueryString["hidKidID"].ToString();
                    // Any exception from DeleteKid shows the notice and returns. The avatar file
                    // is kept and the page stays open.
                    _kid.DeleteKid(_kidID);
                }
                catch (Exception ex)
                {
                    lblNoticeKidEdit.Visible = true;
                    lblNoticeKidEdit.Text = "Phải xóa thông tin trên tường và tình trạng sức khỏe của bé trước khi xóa bé.";
                    Console.WriteLine(ex.Message);
                    return;
                }

                //Delete avatar. Nếu hình chưa được xóa cũng không thông báo gì cả. 
                try
                {
                    // This is reached only after the kid is deleted. An empty hidImageKid means
                    // the default icon was shown and there is no file to remove.
                    if (hidImageKid.Value != "")
                    {
                        string folderPath = System.IO.Path.GetFullPath(Request.PhysicalApplicationPath + "images/avatar/kid/");
                        string filePath = System.IO.Path.GetFullPath(folderPath + hidImageKid.Value);
                        // Both paths are resolved with GetFullPath. A name such as "../x.png"
                        // therefore resolves outside the avatar folder, fails the prefix test, and
                        // is left alone.
                        if (filePath.StartsWith(folderPath, StringComparison.OrdinalIgnoreCase) && System.IO.File.Exists(filePath))
                            System.IO.File.Delete(filePath);
                    }
                }
                catch (Exception ex)
                {
                    // A failed file removal is only logged; the redirect to the kid list still
                    // happens.
                    Console.WriteLine(ex.Message);
                }
                Response.Redirect("../backend/KidList.aspx");
            }
        }
        #endregion
    }
}
