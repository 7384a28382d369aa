/*
 * Admin form that adds a kid under a parent and can upload the kid's avatar. Page_Load requires
 * the parent id and name in the query string and fills the class dropdown on first load. The
 * create handler checks the avatar size and creates the kid record. Only when that call returns a
 * positive id does it resize and store the image under a name containing the id, then save the
 * stored name on the record. lblNotice reports each outcome, and the fields are cleared after a
 * successful create.
 */
using System;
using System.Data;
using System.Linq;

using ralvenia.AppCode;
namespace ralvenia.backend
{
    public class KidCreate : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.HiddenField hidParentID;
        protected System.Web.UI.WebControls.HiddenField hidParentName;
        protected System.Web.UI.WebControls.DropDownList ddlClass;
        protected System.Web.UI.WebControls.FileUpload fulKidAvatar;
        protected System.Web.UI.WebControls.TextBox txtKidLastName;
        protected System.Web.UI.WebControls.TextBox txtKidFirstName;
        protected System.Web.UI.WebControls.DropDownList ddlSex;
        protected System.Web.UI.WebControls.TextBox txtKidBirthday;
        protected System.Web.UI.WebControls.TextBox txtFatherName;
        protected System.Web.UI.WebControls.TextBox txtMotherName;
        protected System.Web.UI.WebControls.Button btnKidCreate;
        protected System.Web.UI.WebControls.Button btnCancle;
        protected System.Web.UI.WebControls.Label lblNotice;

        //** class
        protected Kid _kid = new Kid();
        protected General _general = new General();
        private ThumbnailClass _thumbnailClass = new ThumbnailClass();
        private Class _class = new Class();

        protected DataRow _dtrKid;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["memberID"].ToString() != "" && "1,2,6,7,".IndexOf(Session["role"].ToString() + ",") != -1)
            {
                // The parent values are copied into hidden fields on every request. Without them
                // the user is sent to the error page with a noparent notice.
                if (Request.QueryString["hidParentID"] != null && Request.QueryString["hidParentName"] != null)
                {
                    hidParentName.Value = Request.QueryString["hidParentName"].ToString();
                    hidParentID.Value = Request.QueryString["hidParentID"].ToString();
                }
                else
                {
                    Response.Redirect("AdminError.aspx?lblNotice=noparent");
                }
                // The class list is bound only on first load, and view state keeps it and the
                // chosen class on postbacks.
                if (!IsPostBack)
                {
                    try
                    {
                        loadClassList();
                    }
                    catch (Exception ex) { Console.WriteLine(ex.Message);  Response.Redirect("AdminError.aspx"); }
                }
            }
            else
            {
                Response.Redirect("../module/Home.aspx");
            }
        }

        protected void btnKidCreate_Click(object sender, EventArgs e)
        {
            try
            {
                // The parent id is read again from the query string, not from the hidden field. If
                // it is missing on postback, nothing is saved and no notice is shown.
                if (Request.QueryString["hidParentID"] != null && Request.QueryString["hidParentName"] != null)
                {
                    if (fulKidAvatar.FileName != "" || fulKidAvatar.FileName == null)
                    {
                        // Size is checked before the kid is created, in whole kilobytes by integer
                        // division against 6144 KB (6 MB). A file of 6,291,456 bytes gives 6144
                        // and passes, while 6,292,480 bytes gives 6145 and is rejected without
                        // creating anything.
                        if (fulKidAvatar.FileBytes.Count() / 1024 > 6144)
                        {
                            lblNotice.Visible = true;
                            lblNotice.Text = "Dung lượng hình ảnh phải dưới 6MB.";
                            return;
                        }
                    }

                    // Text inputs are trimmed, and the birthday is passed as the entered string. A
                    // positive return value is used below as the new kid's id.
                    int k = _kid.CreateKid(Request.QueryString["hidParentID"].ToString(),
                                           ddlClass.SelectedValue,
                                           txtKidFirstName.Text.Trim(),
                                           txtKidLastName.Text.Trim(),
                                           ddlSex.SelectedValue,
                                           txtKidBirthday.Text.Trim(),
                                           txtMotherName.Text.Trim(),
                                           txtFatherName.Text.Trim());

                    if (k > 0) // successful create kid
                    {
                        if (fulKidAvatar.FileName != "" || fulKidAvatar.FileName == null)
                        {
                            // The avatar base name joins last name, first name and the new id, for
                            // example "Tran-Minh-42". Two kids with the same names therefore get
                            // different files.
                            string fileName = txtKidLastName.Text.Trim() + "-" + txtKidFirstName.Text.Trim() + "-" + k;
                            
                            // The image is resized to 128 by 128 into images/avatar/kid/. The
                            // call's result is treated as the stored file name, and an empty
                            // string means the upload failed.
                            fileName = _thumbnailClass.UploadResizedImage(fulKidAvatar, Request.PhysicalApplicationPath + "images/avatar/kid/", fileName, 128, 128,"");
                            // The kid record is kept even when the upload fails, and the notice
                            // says the kid was created but the picture was not.
                            if (fileName == "")
                            {
                                lblNotice.Visible = true;
                                lblNotice.Text = "Thông tin bé mới đã được tạo nhưng hình của bé không thể upload được. File hình chỉ hỗ trợ những file: jpg, jpeg, gif, png, bmp, tiff";
                            }
                            else
                            {
                                _kid.UpdateAvatar(k, fileName);

                                lblNotice.Visible = true;
                                lblNotice.Text = "Thông tin của bé mới đã được nhập vào hệ thống";
                            }
                        }
                        else
                        {
                            lblNotice.Visible = true;
                            lblNotice.Text = "Thông tin của bé mới đã được nhập vào hệ thống";
                        }
                        // Fields are cleared only after a successful create, so a failed attempt
                        // keeps the typed values. The notice stays visible.
                        resetKidCreate();
                    }
                    else
                    {
                        lblNotice.Visible = true;
                        lblNotice.Text = "Có lỗi hệ thống không thể cập nhật được.";
                    }
                }
            }
            catch (Exception ex) { Console.WriteLine(ex.Message);  Response.Redirect("AdminError.aspx"); }
        }

        /// <summary>
        /// Clears the form and hides any notice left from an earlier create.
        /// </summary>
        protected void btnCancle_Click(object sender, EventArgs e)
        {
            try
            {
                resetKidCreate();
                lblNotice.Visible = false;
            }
            catch (Exception ex) { Console.WriteLine(ex.Message);  Response.Redirect("AdminError.aspx"); }
        }

        /// <summary>
        /// Resets the text fields and selects the first sex and class entries. The file input is
        /// not touched here.
        /// </summary>
        private void resetKidCreate()
        {
            txtKidFirstName.Text = "";
            txtKidLastName.Text = "";
            txtKidBirthday.Text = "";
            txtFatherName.Text = "";
            txtMotherName.Text = "";
            ddlSex.SelectedIndex = 0;
            ddlClass.SelectedIndex = 0;
        }

        /// <summary>
        /// Binds the classes that GetClassList returns for "0", showing ClassName and posting
        /// ClassID, which CreateKid receives as the class.
        /// </summary>
        private void loadClassList()
        {
            DataTable dt = _class.GetClassList("0");
            ddlClass.DataSource = dt;
            ddlClass.DataTextField = "ClassName";
            ddlClass.DataValueField = "ClassID";
            ddlClass.DataBind();
        }
    }
}
