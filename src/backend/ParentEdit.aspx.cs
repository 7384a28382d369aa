/*
 * Admin page for editing a parent member's login name, personal details, avatar and visibility,
 * and for resetting the parent's password; only roles listed in "1,2,6,7," may use it. The parent
 * id is read from the hidParentID query value on every request. The form is filled from
 * Parent.GetMemberDetails only on the first load, while the parent's kids are fetched through
 * Kid.GetParentKids on every request. The save handler optionally uploads a resized avatar through
 * ThumbnailClass, calls Parent.UpdateParent, and turns its return code into a message. The current
 * avatar name travels between postbacks in hidImageParent.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ralvenia.AppCode;

/// <summary>
/// Chinh sua thong tin phu huynh
/// </summary>
namespace ralvenia.backend
{
    public partial class ParentEdit : System.Web.UI.Page
    {
        Member mem = new Member();
        protected Parent _parent = new Parent();
        protected Kid _kid = new Kid();
        protected General _general = new General();
        ThumbnailClass _thumbnailClass = new ThumbnailClass();
        /// <summary>
        /// Empty at the start of every request; it is refilled from the database on the first load,
        /// or from hidImageParent in the save handler.
        /// </summary>
        string _parentAvatar = "";
        protected string _parentID = "";
        protected string _parentName = "";

        protected DataRow _dtrParent;
        /// <summary>
        /// Kids of the parent, reloaded in Page_Load on every request; it is protected so the page
        /// markup can use it.
        /// </summary>
        protected DataTable _dttKid;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                try
                {
                    if (Request.QueryString["hidParentID"] != null)
                    {
                        _parentID = Request.QueryString["hidParentID"].ToString();
                        if (!IsPostBack)
                        {
                            loadParentInformation(Request.QueryString["hidParentID"].ToString());
                        }
                        // Loaded outside the IsPostBack check, so the kids are available on
                        // postbacks as well.
                        _dttKid = _kid.GetParentKids(Request.QueryString["hidParentID"].ToString());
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
        /// Tai ve thong tin cua phu huynh
        /// </summary>
        /// <param name="parentID"></param>
        private void loadParentInformation(string parentID)
        {
            // Any exception here, such as from a missing row, is handled by the calling handler's
            // catch, which redirects to AdminError.aspx.
            _dtrParent = _parent.GetMemberDetails(parentID);
            txtMemberName.Text = _dtrParent["MemberName"].ToString();
            txtFullname.Text = hidParentName.Value = _dtrParent["FullName"].ToString();
            ddlSex.SelectedValue = _dtrParent["Sex"].ToString();
            txtBirthday.Text = _dtrParent["Birthday"].ToString();
            txtAddress.Text = _dtrParent["Address"].ToString();
            txtEmail.Text = _dtrParent["Email"].ToString();
            txtPhone.Text = _dtrParent["Phone"].ToString();
            txtCareer.Text = _dtrParent["Career"].ToString();
            // The avatar name is stored both in the field and in hidImageParent so the save
            // handler can reuse it after a postback; an empty name shows icon-avatar.png.
            hidImageParent.Value = _parentAvatar = _dtrParent["Avatar"].ToString();
            imgParent.ImageUrl = "../images/avatar/teacher_parents/" + (_parentAvatar == "" ? "icon-avatar.png" : _parentAvatar);
            // MemberVisible is compared as lowercased text, so "True" or "true" checks the box and
            // anything else clears it.
            chbMemberVisible.Checked = _dtrParent["MemberVisible"].ToString().ToLower() == "true" ? true : false;
        }

        /// <summary>
        /// Nut sua thong tin phu huynh
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnParentEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (Request.QueryString["hidParentID"] != null)
                {
                    _parentID = Request.QueryString["hidParentID"].ToString();
                    _parentAvatar = hidImageParent.Value;
                    // Checked before any upload or update, so a blank login name changes nothing.
                    if (txtMemberName.Text.Trim() == "")
                    {
                        lblParentNotice.Visible = true;
                        lblParentNotice.Text = "Tên đăng nhập không được để trống.";
                        return;
                    }
                    // Base name for an uploaded avatar: the full name, a dash, then the parent id,
                    // e.g. "A B" with id 15 gives "A B-15".
                    string _fileName = txtFullname.Text.Trim() + "-" + _parentID;
                    if (fulParentAvatar.FileName != "" && fulParentAvatar.FileName != null)
                    {
                        // The limit is in whole kilobytes after integer division: 6,292,479 bytes
                        // gives 6144 and passes, while 6,292,480 bytes gives 6145 and is rejected.
                        if (fulParentAvatar.FileBytes.Count() / 1024 > 6144)
                        {
                            lblParentNotice.Visible = true;
                            lblParentNotice.Text = "Dung lượng hình ảnh phải dưới 6MB.";
                            return;
                        }
                        // The image is resized to 128 by 128 into the avatar folder, and the call
                        // also receives the current avatar name; an empty result is treated as a
                        // failed upload and the update is skipped.
                        _fileName = _thumbnailClass.UploadResizedImage(fulParentAvatar, Request.PhysicalApplicationPath + "images/avatar/teacher_parents/", _fileName, 128, 128, _parentAvatar);
                        if (_fileName == "")
                        {
                            lblParentNotice.Visible = true;
                            lblParentNotice.Text = "Hình của phụ huynh mới không thể upload được. File hình chỉ hỗ trợ những file: jpg, jpeg, gif, png, bmp, tiff";
                            return;
                        }
                    }
                    else
                    {
                        // With no new file, the avatar name carried in hidImageParent is saved
                        // unchanged.
                        _fileName = _parentAvatar;
                    }

                    // Visibility is sent as "True" or "False" from bool.ToString, and the returned
                    // code selects the message below.
                    int returnNumber = _parent.UpdateParent(
                        txtMemberName.Text.Trim(),
                        _parentID,
                        txtFullname.Text.Trim(),
                        ddlSex.SelectedValue,
                        txtBirthday.Text.Trim(),
                        txtAddress.Text.Trim(),
                        txtEmail.Text.Trim(),
                        txtPhone.Text.Trim(),
                        _fileName,
                        txtCareer.Text.Trim(),
                        chbMemberVisible.Checked.ToString());
                    // 1 means success; 2627, the SQL Server error number for a duplicate key, is
                    // reported as a login name already in use; any other value is a general
                    // failure.
                    if (returnNumber == 1)
                    {
                        lblParentNotice.Visible = true;
                        lblParentNotice.Text = "Thông tin của phụ huynh đã được cập nhật.";
                        // On success the hidden field and image switch to the saved file name, so
                        // later postbacks keep it.
                        hidImageParent.Value = _parentAvatar = _fileName;
                        imgParent.ImageUrl = "../images/avatar/teacher_parents/" + (_fileName == "" ? "icon-avatar.png" : _fileName);
                        hidParentName.Value = txtFullname.Text.Trim();
                    }
                    else if (returnNumber == 2627)
                    {
                        lblParentNotice.Visible = true;
                        lblParentNotice.Text = "Tên đăng nhập này đã có. Xin vui lòng đổi tên khác.";
                    }
                    else
                    {
                        lblParentNotice.Visible = true;
                        lblParentNotice.Text = "Có lỗi hệ thống không thể cập nhật được.";
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }

        /// <summary>
        /// Sử dụng lại những thông tin cũ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancle_Click(object sender, EventArgs e)
        {
            try
            {
                if (Request.QueryString["hidParentID"] != null)
                {
                    _parentID = Request.QueryString["hidParentID"].ToString();
                    // Discards unsaved edits, including the avatar name in hidImageParent, by
                    // reloading everything from the database.
                    loadParentInformation(_parentID);
                    lblParentNotice.Visible = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("AdminError.aspx");
            }
        }

        /// <summary>
        /// Reset password ve ban dau
        /// </summary>
        protected void btnResetDefaultPass_Click(object sender, EventArgs e)
        {
            try
            {
                if (Request.QueryString["hidParentID"] != null)
                {
                    _parentID = Request.QueryString["hidParentID"].ToString();
                    // The confirmation uses the full name currently in the textbox, which may
                    // differ from the stored one if it was edited but not saved.
                    _parent.ResetDefaultPass(_parentID);
                    lblParentNotice.Visible = true;
                    lblParentNotice.Text = "Mật mã của phụ huynh " + txtFullname.Text.Trim() + " đã được đổi thành là ralvenia";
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
